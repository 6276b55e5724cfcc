using System.ServiceModel;

namespace torbetor.services.notification
{
    /// <summary>
    /// The notification service: posts a named notification of key/value entries.
    /// </summary>
    [ServiceContract]
    public interface INotificationCenter
    {
        /// <summary>
        /// Posts the notification notificationName under key, from sender.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(NCFault))]
        void PostNotificationV2(string notificationName, string key, string sender, Entry[] entries);
    }

    /// <summary>
    /// Client of the notification service, built from a named endpoint of the configuration file.
    /// </summary>
    public class NotificationCenterClient : ClientBase<INotificationCenter>, INotificationCenter
    {
        public NotificationCenterClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public void PostNotificationV2(string notificationName, string key, string sender, Entry[] entries)
        {
            Channel.PostNotificationV2(notificationName, key, sender, entries);
        }
    }
}
