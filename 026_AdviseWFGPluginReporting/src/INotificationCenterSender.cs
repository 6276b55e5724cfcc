using ProjectBase.Notification;

namespace Advise.WFG.Plugin.Reporting
{
    /// <summary>
    /// Provides a simple abstraction around NotificationCenter (and the ability to mock it :)).
    /// Also, holds the channel to the Notification Center service, thus acting as and adapter around 
    /// proprietary APIs.
    /// </summary>
    public interface INotificationCenterSender
    {
        /// <summary>
        /// Sends a notification through the notification center
        /// </summary>
        /// <param name="args">
        /// The notification to send.
        /// </param>
        void SendNotification(NotificationsArgs args);
    }
}
