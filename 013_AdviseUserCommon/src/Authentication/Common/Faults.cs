using System.Runtime.Serialization;

namespace Authentication.Common
{
    /// <summary>
    /// Detail of the faults of the authentication operations: the error message.
    /// </summary>
    [DataContract]
    public class Fault : ProjectBase.WCF.Error.Fault
    {
        /// <summary>
        /// XML namespace of the authentication contract and of the session token header "Token"
        /// that the other services take.
        /// </summary>
        public const string Namespace = "http://www.vendor.example/XMLSchema/Authentication/";

        public Fault(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The session token is not known.
    /// </summary>
    [DataContract]
    public class InvalidTokenFault : Fault
    {
        public InvalidTokenFault(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The session of the token has expired.
    /// </summary>
    [DataContract]
    public class SessionExpiredFault : Fault
    {
        public SessionExpiredFault(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The user name and password do not match.
    /// </summary>
    [DataContract]
    public class ValidateUserFault : Fault
    {
        public ValidateUserFault(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The authentication mode of the service does not allow the request.
    /// </summary>
    [DataContract]
    public class InvalidAuthenticationMode : Fault
    {
        public InvalidAuthenticationMode(string message)
            : base(message)
        {
        }
    }
}
