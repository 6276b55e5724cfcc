using System.Runtime.Serialization;

namespace ProjectBase.WCF.Error
{
    /// <summary>
    /// Detail of the faults the services send: the error message.
    /// </summary>
    [DataContract(Namespace = DefaultNamespace)]
    public class Fault
    {
        /// <summary>
        /// The XML namespace of the faults and of the contracts that share it.
        /// </summary>
        public const string DefaultNamespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/";

        public Fault(string message)
        {
            Message = message;
        }

        /// <summary>
        /// The error message.
        /// </summary>
        [DataMember]
        public string Message { get; set; }
    }
}
