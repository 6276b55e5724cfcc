/*
 * Extends ScanDto with wrapper encoder handling and an optional XSL transform given by its path.
 */
using System.Runtime.Serialization;

namespace Advise.Configuration.Common
{
   [ DataContractAttribute(Namespace= ConfigurationFault.DefaultNamespace)]
	public class XmlScanDto:ScanDto
	{
      [ DataMember]
      public bool KeepWrapperEncoderFromJob{get; set;} 
      [ DataMember]
      public bool ApplyXslTransform{get; set;}
      /// <summary>
      /// Stored as a plain string beside the ApplyXslTransform flag.
      /// </summary>
      [ DataMember]
      public string XslPath{get; set;}
	}
}
