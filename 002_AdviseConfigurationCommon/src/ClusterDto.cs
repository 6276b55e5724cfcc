/*
 * Describes a cluster as a data contract with an integer id, a name and type string,
 * JobProcessorDto and RoutingRuleDto arrays, and a byte-array Version for IVersionable.
 */
using System;
using System.Runtime.Serialization;
using Advise.Core.EntityInterfaces;

namespace Advise.Configuration.Common
{
    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class ClusterDto : IVersionable
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Type { get; set; }

        /// <summary>
        /// Neither array is initialised here, so either may arrive null as well as empty.
        /// </summary>
        [DataMember]
        public JobProcessorDto[] MatchingProcessors { get; set; }

        [DataMember]
        public RoutingRuleDto[] RoutingRules { get; set; }

        [DataMember]
        public byte[] Version { get; set; }
    }
}
