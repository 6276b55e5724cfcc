/*
 * Groups settings as a data contract: two integer counts, a nickname, an application identifier
 * and one boolean flag.
 */
using System.Runtime.Serialization;

namespace Advise.Configuration.Common
{
    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class ParametersDto
    {
        /// <summary>
        /// The counts are plain ints with no range check, so zero or negative values pass through
        /// unchanged.
        /// </summary>
        [DataMember]
        public int CachedJobCount { get; set; }

        [DataMember]
        public int ArchivedJobCountThreshold { get; set; }

        [DataMember]
        public string Nickname { get; set; }

        [DataMember]
        public bool EnableDeleteSuccessfullGrab { get; set; }
        
        [DataMember]
        public string ApplicationIdentifier { get; set; }
    }
}
