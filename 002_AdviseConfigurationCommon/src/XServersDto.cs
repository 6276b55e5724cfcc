/*
 * Holds a list of discovered XServers along with the time the discovery last ran.
 */
using System;
using System.Runtime.Serialization;
namespace Advise.Configuration.Common
{
    [ DataContractAttribute (Namespace = ConfigurationFault.DefaultNamespace)]
    public class XServersDto
    {
        [ DataMemberAttribute]
        public DateTime LastDiscoverTime { get; set;}
        [ DataMemberAttribute]
        public XServerDto[] XServers{get; set;}
    }
}
