namespace Advise.Core.Notification
{
    /// <summary>
    /// A job whose client is notified of its progress.
    /// </summary>
    public interface IClientNotificationJob<T>
    {
        long ID { get; }
    }
}
