using System.ServiceModel;

namespace Advise.Configuration.Common
{
    /// <summary>
    /// Duplex service of the configuration server: subscribed clients are pushed notifications
    /// through <see cref="IXsquareNotificationServiceCallbackContract"/>.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IXsquareNotificationServiceCallbackContract))]
    public interface IXsquareNotificationService
    {
        [OperationContract]
        void SubscribeToNotifications();

        [OperationContract]
        void UnsubscribeToNotifications();
    }

    /// <summary>
    /// The callback of a subscribed client.
    /// </summary>
    public interface IXsquareNotificationServiceCallbackContract
    {
        [OperationContract(IsOneWay = true)]
        void SendNotificationToClients(string data);
    }
}
