/*
 * Describes one job processor: who and where it is (its ids, computer and name), its state flags,
 * its license details, its version and its full configuration. All of it travels as one data
 * contract in the shared configuration namespace.
 */
using System.Runtime.Serialization;
using ProjectBase.Configuration;
namespace Advise.Configuration.Common
{
    [ DataContractAttribute (Namespace = ConfigurationFault.DefaultNamespace)]
    public class JobProcessorDto
    {
        [DataMemberAttribute]
        public int ID					          {get; set;}
        [DataMemberAttribute]
        public string ApplicationId             {get; set;}
        /// <summary>
        /// DataMember and DataMemberAttribute are the same attribute, so this member is serialized
        /// like the others.
        /// </summary>
        [DataMember]
        public string ComputerName              {get; set;}
        [DataMemberAttribute]
        public string SerialNumber              {get; set;}
        [DataMemberAttribute]
        public string Name						{get; set;}
        [DataMemberAttribute]
        public bool Enabled						{get; set;}
        [DataMemberAttribute]
        public bool Running						{get; set;}
	    [DataMemberAttribute]
	    public bool Configured					{get; set;}
        [DataMemberAttribute]
        public bool IsMachineReachable          {get; set;}
        [DataMemberAttribute]
        public System.DateTime? XSecureValidity {get; set;}
        [DataMemberAttribute]
        public bool HasLicense                  {get; set;}
        [DataMemberAttribute]
        public string JobProcessorVersion       {get; set;}
        [DataMemberAttribute]
        public JobProcessorConfigurationDto Configuration {get;set;}
        [DataMemberAttribute]
        public string Type {get;set;}
        [DataMemberAttribute]
        public RawDictionaryItem[] ConfigurationDictionary { get; set; }
    }
}
