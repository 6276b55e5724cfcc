/*
 * Describes the settings of one job processor as a data contract: its limits, its file read and
 * write roles, its location and a version value. The class is marked obsolete, yet the argument
 * message and the job processor message in this project still embed it.
 */
using System.Runtime.Serialization;
using Advise.Core.EntityInterfaces;
namespace Advise.Configuration.Common
{
   [ DataContractAttribute(Namespace= ConfigurationFault.DefaultNamespace)]
   [ System.Obsolete]
   public class JobProcessorConfigurationDto:IVersionable
   {
      [ DataMember]
      public int ID{get; set;}
      [ DataMember]
      public string Name{get; set;}
      [ DataMember]
      public string Nickname{get; set;}
      [ DataMember]
      public string GroupName{get; set;}
      [ DataMember]
      public int MaxRunningTargets{get; set;}
      [ DataMember]
      public int MaxMetaJobs{get; set;}
      [ DataMember]
      public int MaxChildJobs{get; set;}
      [ DataMember]
      public int MaxTransferRate{get; set;}
      [ DataMember]
      public double MaxLoad{get; set;}
      [ DataMember]
      public int MaxTranscodingTargets{get; set;}
      [ DataMember]
      public bool FileWriter{get; set;}
      [ DataMember]
      public bool FileReader{get; set;}
      [ DataMember]
      public EFilenameEncodingMode FilenameEncodingMode{get; set;}
      [ DataMember]
      public bool QTRef{get; set;}
      [ DataMember]
      public string Location{get; set;}

      /// <summary>
      /// Byte array exposed through IVersionable and sent with the other members.
      /// </summary>
      [ DataMember]
      public byte[] Version { get; set; }
   }
}
