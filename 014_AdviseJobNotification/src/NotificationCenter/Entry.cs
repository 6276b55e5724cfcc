using System.Runtime.Serialization;
using ProjectBase.Notification;

namespace torbetor.services.notification
{
    /// <summary>
    /// One key/value entry of a notification of the notification service.
    /// </summary>
    [DataContract]
    public class Entry : IEntry
    {
        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
