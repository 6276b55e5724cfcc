using System.Runtime.Serialization;

namespace Authentication.Common
{
    /// <summary>
    /// Detail of the faults of the authentication, user-management and profile services: the error
    /// message. The other faults derive from it.
    /// </summary>
    [DataContract(Namespace = Namespace)]
    public class Fault
    {
        /// <summary>
        /// XML namespace of the authentication contract, its faults and its token header.
        /// </summary>
        public const string Namespace = "http://www.vendor.example/XMLSchema/Authentication/";

        public Fault(string message)
        {
            Message = message;
        }

        /// <summary>
        /// The error message.
        /// </summary>
        [DataMember]
        public string Message { get; set; }
    }

    /// <summary>
    /// The token names no session (never issued, or logged out).
    /// </summary>
    [DataContract(Namespace = Namespace)]
    public class InvalidTokenFault : Fault
    {
        public InvalidTokenFault(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The token's session has timed out; signing in again gives a new one.
    /// </summary>
    [DataContract(Namespace = Namespace)]
    public class SessionExpiredFault : Fault
    {
        public SessionExpiredFault(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The credentials were refused.
    /// </summary>
    [DataContract(Namespace = Namespace)]
    public class ValidateUserFault : Fault
    {
        public ValidateUserFault(string message) : base(message)
        {
        }
    }
}
