/*
 * Pairs an Operation with an optional EObjectScope as a data contract.
 */
using System.Runtime.Serialization;
using UserManagement.Common;

namespace Advise.Configuration.Common
{
    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class RightDetailDto
    {
        [DataMember]
        public Operation Operation { get; set; }

        /// <summary>
        /// This is nullable, so a right may be sent with no scope at all.
        /// </summary>
        [DataMember]
        public EObjectScope? ObjectScope { get; set; }
    }
}
