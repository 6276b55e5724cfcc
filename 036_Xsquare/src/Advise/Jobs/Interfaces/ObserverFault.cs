using System.Runtime.Serialization;

namespace Advise.Jobs.Interfaces
{
    /// <summary>
    /// Fault of the job service's observer operations.
    /// </summary>
    [DataContract]
    public class ObserverFault
    {
        [DataMember]
        public string Message { get; set; }
    }
}
