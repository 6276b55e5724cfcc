/*
 * Carries one job profile twice, as a typed JobProfile and as raw XML text, along with its
 * destinations and a supported API version string.
 */
using System.Runtime.Serialization;

namespace Advise.Configuration.Common
{
   [ DataContractAttribute(Namespace= ConfigurationFault.DefaultNamespace)]
   public class JobProfileDto
   {
   	[ DataMember]
   	public Advise.Jobs.JobProfile ProfileXml{get; set;}
      /// <summary>
      /// Nothing here keeps this text in line with ProfileXml, so it is up to the sender to fill
      /// both.
      /// </summary>
      [ DataMember]
      public string PureXml{get; set;}
   	[ DataMember]
   	public DestinationResourceDto[] DestinationResources{get; set;}
        [DataMember]
        public string SupportedApiVersion { get; set; }
   }
}
