/*
 * Holds an encoder profile as a data contract: Guid id, name, owner, ReadOnly flag, byte-array
 * Version, and the encoder settings as raw XML.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using Advise.Core.EntityInterfaces;

namespace Advise.Configuration.Common
{
    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class EncoderProfileDto : IVersionable
    {
        [DataMember]
        public Guid ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Owner { get; set; }

        /// <summary>
        /// Kept as an XmlElement so the markup travels unparsed; this class does not check its
        /// content.
        /// </summary>
        [DataMember]
        public XmlElement Encoder { get; set; }

        [DataMember]
        public byte[] Version { get; set; }

        [DataMember]
        public bool ReadOnly { get; set; }
    }
}
