using System.Runtime.Serialization;

namespace UserManagement.Common
{
    /// <summary>
    /// A user, role, group or right of that name (or key) already exists.
    /// </summary>
    [DataContract(Namespace = User.Namespace)]
    public class ObjectAlreadyExistsFault : Authentication.Common.Fault
    {
        public ObjectAlreadyExistsFault(string message) : base(message)
        {
        }
    }

    [DataContract(Namespace = User.Namespace)]
    public class UnknownUserFault : Authentication.Common.Fault
    {
        public UnknownUserFault(string message) : base(message)
        {
        }
    }

    [DataContract(Namespace = User.Namespace)]
    public class UnknownRoleFault : Authentication.Common.Fault
    {
        public UnknownRoleFault(string message) : base(message)
        {
        }
    }

    [DataContract(Namespace = User.Namespace)]
    public class UnknownGroupFault : Authentication.Common.Fault
    {
        public UnknownGroupFault(string message) : base(message)
        {
        }
    }

    [DataContract(Namespace = User.Namespace)]
    public class UnknownRightFault : Authentication.Common.Fault
    {
        public UnknownRightFault(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The object is still in use (e.g. a role or group that users hold).
    /// </summary>
    [DataContract(Namespace = User.Namespace)]
    public class CannotDeleteObjectFault : Authentication.Common.Fault
    {
        public CannotDeleteObjectFault(string message) : base(message)
        {
        }
    }
}
