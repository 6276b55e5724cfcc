using System.Runtime.Serialization;

namespace Advise.UserManagement
{
    /// <summary>
    /// Detail of the user-management faults of the Advise services: the error message.
    /// </summary>
    [DataContract(Namespace = Namespace)]
    public class Fault
    {
        public const string Namespace = "http://www.vendor.example/XMLSchema/Advise/UserManagement/";

        public Fault(string message)
        {
            Message = message;
        }

        [DataMember]
        public string Message { get; set; }
    }

    /// <summary>
    /// The caller's rights do not allow the operation.
    /// </summary>
    [DataContract(Namespace = Namespace)]
    public class UnauthorizedOperationFault : Fault
    {
        public UnauthorizedOperationFault(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The object was changed by someone else since it was read.
    /// </summary>
    [DataContract(Namespace = Namespace)]
    public class ConcurrencyFault : Fault
    {
        public ConcurrencyFault(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The credentials clash with those of another account.
    /// </summary>
    [DataContract(Namespace = Namespace)]
    public class CredentialConflictFault : Fault
    {
        public CredentialConflictFault(string message) : base(message)
        {
        }
    }
}
