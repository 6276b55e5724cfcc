/*
 * Extends the job receiver contract with a scanned path, enabled and up flags, and the credentials
 * used to reach the path.
 */
using System.Runtime.Serialization;

namespace Advise.Configuration.Common
{
   [DataContract(Namespace = ConfigurationFault.DefaultNamespace)]
   public class ScanDto : JobReceiverDto
   {
      [DataMember]
      public string Path { get; set; }
      [DataMember]
      public bool Enabled { get; set; }
      [DataMember]
      public bool IsUp { get; set; }
      [DataMember]
      public string Username { get; set; }
      [DataMember]
      public string Password { get; set; }
   }
}
