/*
 * Carries an Operation, an ObjectType, an owner string and an object id as a data contract; each
 * member is serialized under its property name.
 */
using System.Runtime.Serialization;

namespace Advise.Configuration.Common
{
    [DataContract(Namespace = "http://www.vendor.example/XMLSchema/Advise/Configuration/")]
    public class CanIDetailDto
    {
        [DataMember]
        public Operation Operation { get; set; }

        [DataMember]
        public ObjectType ObjectType { get; set; }

        [DataMember]
        public string Owner { get; set; }

        [DataMember]
        public string ObjectId { get; set; }
    }
}
