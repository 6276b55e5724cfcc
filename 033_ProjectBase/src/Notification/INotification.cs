namespace ProjectBase.Notification
{
    /// <summary>
    /// One queued notification: an id given by its service, the name of the sender's queue and the
    /// object to send.
    /// </summary>
    public interface INotification
    {
        long ID { get; }

        string Name { get; set; }

        object NotificationObject { get; set; }
    }
}
