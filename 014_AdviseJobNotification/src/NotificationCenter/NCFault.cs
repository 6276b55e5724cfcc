using System.Runtime.Serialization;

namespace torbetor.services.notification
{
    /// <summary>
    /// Fault detail of the notification service.
    /// </summary>
    [DataContract]
    public class NCFault
    {
    }
}
