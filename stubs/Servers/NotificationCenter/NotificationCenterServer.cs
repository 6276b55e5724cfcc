// Stand-in for the Notification Center (the notification service that 026's
// torbetor.services.notification client posts to; not in the tree): a WCF service on a loopback
// address that keeps every notification it receives, in order, to be read back.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using torbetor.services.notification;

namespace Stubs.Servers.NotificationCenter
{
    /// <summary>
    /// Notification service over BasicHttpBinding at the given address.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class NotificationCenterServer : INotificationCenter, IDisposable
    {
        private readonly List<ReceivedNotification> _notifications = new List<ReceivedNotification>();
        private readonly ServiceHost _host;

        public NotificationCenterServer(Uri address)
        {
            _host = new ServiceHost(this, address);
            _host.AddServiceEndpoint(typeof(INotificationCenter), new BasicHttpBinding(), "");
            _host.Open();
        }

        /// <summary>
        /// The notifications received so far, oldest first.
        /// </summary>
        public IList<ReceivedNotification> Notifications
        {
            get
            {
                lock (_notifications)
                {
                    return _notifications.ToList();
                }
            }
        }

        public void PostNotificationV2(string notificationName, string key, string sender, Entry[] entries)
        {
            lock (_notifications)
            {
                _notifications.Add(new ReceivedNotification
                {
                    Name = notificationName,
                    Key = key,
                    Sender = sender,
                    Entries = entries ?? new Entry[0]
                });
            }
        }

        public void Dispose()
        {
            _host.Close();
        }
    }

    /// <summary>
    /// One notification as the service received it.
    /// </summary>
    public class ReceivedNotification
    {
        public string Name { get; set; }

        public string Key { get; set; }

        public string Sender { get; set; }

        public Entry[] Entries { get; set; }
    }
}
