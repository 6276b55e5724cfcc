using System.Runtime.Serialization;

namespace UserManagement.Common
{
    /// <summary>
    /// A user account as the user-management operations exchange it.
    /// </summary>
    [DataContract]
    public class User
    {
    }

    /// <summary>
    /// The rights of a role on one object type.
    /// </summary>
    [DataContract]
    public class Right
    {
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
