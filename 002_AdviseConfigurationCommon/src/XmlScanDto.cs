using System.Runtime.Serialization;

namespace Advise.Configuration.Common
{
   /// <summary>
   /// These three properties lack DataMember, so they are not serialized.
   /// </summary>
   [ DataContractAttribute(Namespace= ConfigurationFault.DefaultNamespace)]
	public class XmlScanDto:ScanDto
	{
      public bool KeepWrapperEncoderFromJob{get; set;} 
      public bool ApplyXslTransform{get; set;}
      public string XslPath{get; set;}
	}
}
