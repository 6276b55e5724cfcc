using System.Runtime.Serialization;

namespace UserManagement.Common
{
    /// <summary>
    /// An operation given with a right, optionally limited to a scope of objects.
    /// </summary>
    [DataContract]
    public class RightDetail
    {
        [DataMember]
        public EOperation Operation { get; set; }

        [DataMember]
        public EObjectScope? ObjectScope { get; set; }
    }

    /// <summary>
    /// An operation on one object, given by enum or, with UseOperationString, by text.
    /// </summary>
    [DataContract]
    public class ComplexOperation
    {
        [DataMember]
        public EOperation Operation { get; set; }

        [DataMember]
        public string OperationString { get; set; }
    }

    /// <summary>
    /// An operation of a returned right: the operation's name (or text) and the scope's name, or null.
    /// </summary>
    [DataContract]
    public class RightDetailResponse
    {
        [DataMember]
        public string Operation { get; set; }

        [DataMember]
        public string ObjectScope { get; set; }
    }

    /// <summary>
    /// One question "may this user do this operation on this object": Owner is the user who owns
    /// (created) the object; ObjectId null asks about the object type.
    /// </summary>
    [DataContract]
    public class CanIDetail
    {
        [DataMember]
        public string Username { get; set; }

        [DataMember]
        public EOperation Operation { get; set; }

        [DataMember]
        public string OperationString { get; set; }

        [DataMember]
        public string ObjectType { get; set; }

        [DataMember]
        public string ObjectId { get; set; }

        [DataMember]
        public string Owner { get; set; }
    }
}
