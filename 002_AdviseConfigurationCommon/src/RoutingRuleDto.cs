/*
 * Describes a routing rule as an integer id, a name and a predicate held as an XML element.
 */
using System.Runtime.Serialization;
using System.Xml.Linq;
namespace Advise.Configuration.Common
{
   [ DataContractAttribute (Namespace = ConfigurationFault.DefaultNamespace)]
   public class RoutingRuleDto
   {
      /// <summary>
      /// DataContractSerializer creates objects without calling constructors, so this one only runs
      /// when code creates the object directly.
      /// </summary>
      public RoutingRuleDto() 
      {}

      [ DataMemberAttribute]
      public int ID                {get; set;}
      [ DataMemberAttribute]
      public string Name               {get; set;}
      [ DataMemberAttribute]
      public XElement XmlPredicate     {get; set;}
   }
}
