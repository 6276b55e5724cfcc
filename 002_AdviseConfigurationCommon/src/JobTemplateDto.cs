/*
 * Describes a job template: its Guid, its name, its profile, whether it is the default, how often
 * it is referenced, its owner and a version.
 */
using System;
using System.Runtime.Serialization;

using Advise.Core.EntityInterfaces;
namespace Advise.Configuration.Common
{
   [ DataContract(Namespace= ConfigurationFault.DefaultNamespace)]
   public class JobTemplateDto:IVersionable
   {
      [ DataMember]
      public Guid ID{get; set;}
      [ DataMember]
      public string Name{get; set;}
      [ DataMember]
      public JobProfileDto Profile{get; set;}
      [ DataMember]
      public bool IsDefaultTemplate{get; set;}
      [ DataMember]
      public int ReferencedCount{get; set;}
      [ DataMember]
      public string Owner{get; set;}
      [ DataMember]
      public byte[] Version{get; set;}


   }

}
