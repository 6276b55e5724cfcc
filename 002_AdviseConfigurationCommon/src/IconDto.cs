/*
 * Carries an icon as a data contract: Guid id, name, owner, the image as raw bytes and a
 * byte-array Version.
 */
using System;
using System.Runtime.Serialization;
using Advise.Core.EntityInterfaces;

namespace Advise.Configuration.Common
{
    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class IconDto : IVersionable
    {
        [DataMember]
        public Guid ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// The bytes pass through as they are; this class checks neither format nor size.
        /// </summary>
        [DataMember]
        public byte[] Image { get; set; }

        [DataMember]
        public byte[] Version { get; set; }

        [DataMember]
        public string Owner { get; set; }
    }
}
