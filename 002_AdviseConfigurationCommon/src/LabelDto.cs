/*
 * Describes a label as a data contract: Guid id, name, description, owner, an embedded IconDto, a
 * ReadOnly flag, a usage count and a byte-array Version.
 */
using System;
using System.Runtime.Serialization;
using Advise.Core.EntityInterfaces;

namespace Advise.Configuration.Common
{
    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class LabelDto : IVersionable
    {
        [DataMember]
        public Guid ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// The whole IconDto is nested, so serializing a label also serializes the icon's image
        /// bytes.
        /// </summary>
        [DataMember]
        public IconDto Icon { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public byte[] Version { get; set; }

        [DataMember]
        public string Owner { get; set; }

        [DataMember]
        public bool ReadOnly { get; set; }

        [DataMember]
        public int UsageCount { get; set; }
    }
}
