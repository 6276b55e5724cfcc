using System.Runtime.Serialization;

namespace UserManagement.Common
{
    /// <summary>
    /// A user account as the user-management operations exchange it.
    /// </summary>
    [DataContract]
    public class User
    {
        [DataMember]
        public string Username { get; set; }

        [DataMember]
        public string Email { get; set; }

        /// <summary>
        /// Names of the roles the user holds.
        /// </summary>
        [DataMember]
        public string[] Roles { get; set; }

        /// <summary>
        /// Names of the groups the user belongs to; null leaves them unchanged on update.
        /// </summary>
        [DataMember]
        public string[] Groups { get; set; }
    }

    /// <summary>
    /// The rights of a role on one object type (or object), as the service returns them.
    /// </summary>
    [DataContract]
    public class Right
    {
        [DataMember]
        public string ObjectType { get; set; }

        /// <summary>
        /// The object the right is on; null when it is on the whole object type.
        /// </summary>
        [DataMember]
        public string ObjectId { get; set; }

        [DataMember]
        public RightDetailResponse[] Details { get; set; }
    }

    /// <summary>
    /// Which objects a right covers.
    /// </summary>
    public enum EObjectScope
    {
        AllObjects,
        ObjectsCreatedByUserInSameGroup,
        ObjectsTheUserOwn
    }
}
