/*
 * Wraps a single IconDto as a data contract; Icon may be null because nothing initialises it.
 */
using System.Runtime.Serialization;

namespace Advise.Configuration.Common
{
    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class DestinationResourceDto {
        [DataMember]
        public IconDto Icon { get; set; }
    }
}
