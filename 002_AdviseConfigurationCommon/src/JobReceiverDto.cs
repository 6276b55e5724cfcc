/*
 * Base contract for anything that receives jobs; the scan and target contracts derive from it. It
 * identifies the receiver by Guid and holds its owner, profile, template reference and labels.
 */
using System;
using System.Runtime.Serialization;

using Advise.Core.EntityInterfaces;
namespace Advise.Configuration.Common
{
   [ DataContract(Namespace= ConfigurationFault.DefaultNamespace)]
   public class JobReceiverDto:IVersionable
   {
      [ DataMember]
      public Guid ID{get; set;}
      [ DataMember]
      public string Name{get; set;}
      [ DataMember]
      public string Owner{get; set;}
      [ DataMember]
      public byte[] Version{get; set;}
      [ DataMember]
      public JobProfileDto Profile{get; set;}
      [ DataMember]
      public Guid TemplateId{get; set;}
      [ DataMember]
      public LabelDto[] Labels{get; set;}

   }

}
