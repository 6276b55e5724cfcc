using System.Runtime.Serialization;

namespace torbetor.services.notification
{
    /// <summary>
    /// One key/value entry of a notification of the notification service.
    /// </summary>
    [DataContract]
    public class Entry
    {
        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
