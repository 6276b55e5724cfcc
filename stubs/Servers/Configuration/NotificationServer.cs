// Stands in for the notification service of the configuration server (not in the tree): serves
// 002's duplex IXsquareNotificationService over NetTcp on 127.0.0.1, keeps the callback channel of
// each subscribed client, and pushes a notification to all of them.
using System;
using System.ServiceModel;
using Advise.Configuration.Common;
using ProjectBase.WCF.Duplex;

namespace Stubs.Servers.Configuration
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class NotificationServer : IXsquareNotificationService, IDisposable
    {
        private readonly ClientList<IXsquareNotificationServiceCallbackContract> _clients = new ClientList<IXsquareNotificationServiceCallbackContract>();
        private readonly ServiceHost _host;

        /// <param name="port">The loopback port; the service answers at net.tcp://127.0.0.1:port/notifications.</param>
        public NotificationServer(int port)
        {
            Address = string.Format("net.tcp://127.0.0.1:{0}/notifications", port);
            _host = new ServiceHost(this);
            _host.AddServiceEndpoint(typeof(IXsquareNotificationService), new NetTcpBinding(SecurityMode.None), Address);
            _host.Open();
        }

        public string Address { get; private set; }

        public void SubscribeToNotifications()
        {
            _clients.AddCallbackChannel(OperationContext.Current.SessionId, OperationContext.Current.GetCallbackChannel<IXsquareNotificationServiceCallbackContract>());
        }

        public void UnsubscribeToNotifications()
        {
            _clients.DeleteClient(OperationContext.Current.SessionId);
        }

        /// <summary>
        /// Sends the notification to every subscribed client; a client that cannot be reached is
        /// dropped. Returns how many clients were sent it.
        /// </summary>
        public int SendNotification(string data)
        {
            int sent = 0;
            foreach (IXsquareNotificationServiceCallbackContract client in _clients.GetCallbackChannels())
            {
                try
                {
                    client.SendNotificationToClients(data);
                    sent++;
                }
                catch (CommunicationException)
                {
                    DropClient(client);
                }
                catch (TimeoutException)
                {
                    DropClient(client);
                }
            }
            return sent;
        }

        public void Dispose()
        {
            _host.Abort();
        }

        private void DropClient(IXsquareNotificationServiceCallbackContract client)
        {
            _clients.DeleteClient(((IContextChannel)client).SessionId);
        }
    }
}
