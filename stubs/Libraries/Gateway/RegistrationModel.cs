// Stands in for the gateway's registration service model (Gateway.RegistrationService.Model; the
// gateway is a host program that is not rebuilt): the request and answer of an agent registration.
using System;
using System.Runtime.Serialization;

namespace Gateway.RegistrationService.Model
{
    /// <summary>
    /// Registers a workflow agent with the gateway.
    /// </summary>
    [DataContract]
    public class RegisterAgentRequest
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string RootUrl { get; set; }

        [DataMember]
        public string Version { get; set; }
    }

    /// <summary>
    /// The id the gateway gave the registered agent.
    /// </summary>
    [DataContract]
    public class RegisterAgentResponse
    {
        [DataMember]
        public Guid Id { get; set; }
    }
}
