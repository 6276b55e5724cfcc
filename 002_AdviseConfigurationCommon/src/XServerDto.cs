/*
 * Describes an XServer entry as a data contract: name, serial number, three address strings, a
 * version string, a TorbetorEnum state, an integer id, a Specified flag and a byte-array
 * RowVersion.
 */
using System;
using System.Runtime.Serialization;
using Advise.Jobs;

namespace Advise.Configuration.Common
{
    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class XServerDto
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string SerialNumber { get; set; }

        [DataMember]
        public string MTPCAddress { get; set; }

        [DataMember]
        public string GigaAddress1 { get; set; }

        [DataMember]
        public string GigaAddress2 { get; set; }

        /// <summary>
        /// Unlike the IVersionable DTOs, Version here is a string and the byte array is RowVersion,
        /// and this class does not implement IVersionable.
        /// </summary>
        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public TorbetorEnum State { get; set; }

        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public bool Specified { get; set; }

        [DataMember]
        public byte[] RowVersion { get; set; }
    }
}
