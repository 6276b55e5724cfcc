using System.ServiceModel;

namespace ProjectBase.WCF.Duplex.Notification
{
    /// <summary>
    /// Duplex service whose subscribed clients receive notifications through
    /// <see cref="INotificationServiceCallbackContract"/>.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(INotificationServiceCallbackContract))]
    public interface INotificationService
    {
        [OperationContract]
        void SubscribeToNotifications();

        [OperationContract]
        void UnsubscribeToNotifications();
    }

    /// <summary>
    /// The callback of a subscribed client.
    /// </summary>
    public interface INotificationServiceCallbackContract
    {
        [OperationContract(IsOneWay = true)]
        void SendNotificationToClients(string data);
    }
}
