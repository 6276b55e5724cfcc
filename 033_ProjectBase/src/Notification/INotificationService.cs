using System.Collections.Generic;

namespace ProjectBase.Notification
{
    /// <summary>
    /// Creates and keeps the notifications of a <see cref="NotificationSender{TNotification, TService}"/>,
    /// so that the ones not yet sent can be handed back when the sender starts again.
    /// </summary>
    public interface INotificationService
    {
        INotification CreateNotification(string name);

        /// <summary>
        /// Returns the kept notifications of the given name that were not sent yet.
        /// </summary>
        IEnumerable<INotification> GetNotifications(string name);

        void RemoveNotification(INotification notification);

        void SaveNotification(INotification notification);
    }
}
