/*
 * Carries a job processor configuration in one message, along with the id of its processor and a
 * flag to enable it.
 */
using System.Runtime.Serialization;
namespace Advise.Configuration.Common
{ 
    [ DataContractAttribute(Namespace = ConfigurationFault.DefaultNamespace)]
    public class JobProcessorConfigurationDtoArgs
    {
        [ DataMemberAttribute]
        public JobProcessorConfigurationDto Config{ get; set;}
        [ DataMemberAttribute]
        public int JobProcessorId{ get; set;}
        [ DataMemberAttribute]
        public bool EnableJobProcessor{ get; set;}
    }
}
