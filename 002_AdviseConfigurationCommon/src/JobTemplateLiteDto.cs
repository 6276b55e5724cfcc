/*
 * Summarises a job template as a data contract with id, name, owner, a default flag, a reference
 * count, a supported API version string and a byte-array Version.
 */
using System;
using System.Runtime.Serialization;
using Advise.Core.EntityInterfaces;
using ProjectBase.Common.Constants;
using ProjectBase.Common;

namespace Advise.Configuration.Common
{
    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class JobTemplateLiteDto : IVersionable
    {
        [DataMember]
        public Guid ID { get; set; }

        [DataMember]
        public String Name { get; set; }

        [DataMember]
        public bool IsDefaultTemplate { get; set; }

        [DataMember]
        public int ReferencedCount { get; set; }

        [DataMember]
        public String Owner { get; set; }

        [DataMember]
        public byte[] Version { get; set; }

        /// <summary>
        /// This is a plain string, so this class enforces no version format.
        /// </summary>
        [DataMember]
        public String SupportedApiVersion { get; set; }
    }
}
