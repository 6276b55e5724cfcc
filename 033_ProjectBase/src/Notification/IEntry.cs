namespace ProjectBase.Notification
{
    /// <summary>
    /// One key/value entry of a notification.
    /// </summary>
    public interface IEntry
    {
        string Key { get; }

        string Value { get; }
    }
}
