using System;
using ProjectBase.Notification;
using torbetor.services.notification;

namespace Advise.WFG.Plugin.Reporting
{
    /// <summary>
    /// Provides an abstraction around notification center communication.
    /// </summary>
    internal class NotificationCenterSender:INotificationCenterSender
    {
        private readonly string _notificationSender;
        private readonly NotificationCenterClient _client;

        public NotificationCenterSender(string endpointConfigurationName, string notificationSender)
        {
            _notificationSender = notificationSender;
            // The client is built from the named endpoint in the configuration file and is kept
            // for every send.
            _client = new NotificationCenterClient(endpointConfigurationName);
        }

        public void SendNotification(NotificationsArgs args)
        {
            try
            {
                // A null key is sent as an empty string; the remaining arguments are passed
                // unchanged, and each entry is cast to Entry, which fails at run time for an entry
                // of another type.
                _client.PostNotificationV2(args.NotificationName, args.Key ?? string.Empty, _notificationSender,
                    Array.ConvertAll(args.Entries, t => (Entry) t));

            }
                // for those that are test talking to the server without error - put debug breakpoint here to see why you fail
            catch (System.ServiceModel.FaultException<NCFault>)
            {
                // Each catch only rethrows, so fault, state and communication errors reach the
                // caller unchanged.
                throw;
            }
            catch (System.InvalidOperationException)
            {
                throw;
            }
            catch (System.ServiceModel.CommunicationException)
            {
                throw;
            }
        }
    }
}
