/*
 * Defines the typed faults of user management, each a DataContract subclass of Fault that only
 * hands its message to the base. UserManagementService wraps them in FaultException<T> when a
 * lookup finds nothing, a name is already taken, or a delete is refused.
 */
using System.Runtime.Serialization;
using ProjectBase.WCF.Error;

namespace UserManagement.Common
{
    /// <summary>
    /// Used for users, roles, groups, group associations, rights and e-mail addresses alike, so
    /// only the message tells these cases apart.
    /// </summary>
    [DataContract]
    public class ObjectAlreadyExistsFault : Fault
    {
        public ObjectAlreadyExistsFault(string message)
            : base(message)
        {
        }
    }

    [DataContract]
    public class UnknownUserFault : Fault
    {
        public UnknownUserFault(string message)
            : base(message)
        {
        }
    }

    [DataContract]
    public class UnknownGroupFault : Fault
    {
        public UnknownGroupFault(string message)
            : base(message)
        {
        }
    }

    [DataContract]
    public class UnknownRoleFault : Fault
    {
        public UnknownRoleFault(string message)
            : base(message)
        {
        }
    }

    [DataContract]
    public class UnknownRightFault : Fault
    {
        public UnknownRightFault(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The object is still in use and cannot be deleted.
    /// </summary>
    [DataContract]
    public class CannotDeleteObjectFault : Fault
    {
        public CannotDeleteObjectFault(string message)
            : base(message)
        {
        }
    }
}
