namespace ProjectBase.Notification
{
    /// <summary>
    /// A notification to post: its name, its key and its entries.
    /// </summary>
    public class NotificationsArgs
    {
        public string NotificationName { get; set; }

        public string Key { get; set; }

        public IEntry[] Entries { get; set; }
    }
}
