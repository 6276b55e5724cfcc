using System.Runtime.Serialization;

namespace Advise.UserManagement
{
    /// <summary>
    /// Detail of the faults of the user-management operations: the error message.
    /// </summary>
    [DataContract]
    public class Fault : ProjectBase.WCF.Error.Fault
    {
        public Fault(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The user of the session has no right for the operation.
    /// </summary>
    [DataContract]
    public class UnauthorizedOperationFault : Fault
    {
        public UnauthorizedOperationFault(string message)
            : base(message)
        {
        }
    }

    [DataContract]
    public class ConcurrencyFault : Fault
    {
        public ConcurrencyFault(string message)
            : base(message)
        {
        }
    }

    [DataContract]
    public class CredentialConflictFault : Fault
    {
        public CredentialConflictFault(string message)
            : base(message)
        {
        }
    }
}
