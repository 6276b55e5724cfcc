/*
 * Describes a named wrapper profile whose body is a raw XML element, with its owner, version and
 * read-only flag.
 */
using System;
using System.Runtime.Serialization;
using System.Xml;

using Advise.Core.EntityInterfaces;


namespace Advise.Configuration.Common
{
	[DataContractAttribute(Namespace = ConfigurationFault.DefaultNamespace)]
	public class WrapperProfileDto : IVersionable
	{
		[DataMember]
		public Guid ID { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Owner { get; set; }

		[DataMember]
		public XmlElement Wrapper { get; set; }

		[DataMember]
		public byte[] Version { get; set; }

        [DataMember]
        public bool ReadOnly { get; set; }
	}
}
