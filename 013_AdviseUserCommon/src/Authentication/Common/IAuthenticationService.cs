using System.ServiceModel;

namespace Authentication.Common
{
    /// <summary>
    /// How users sign in.
    /// </summary>
    public enum EAuthenticationMode
    {
        Form,
        Ntlm
    }

    /// <summary>
    /// Signs users in and out. A sign-in returns a session token; the other services take it in
    /// the message header "Token" of <see cref="Fault.Namespace"/>.
    /// </summary>
    [ServiceContract(Namespace = Fault.Namespace)]
    public interface IAuthenticationService
    {
        [OperationContract]
        [FaultContract(typeof(ValidateUserFault))]
        string Authenticate(string username, string password);

        /// <summary>
        /// Signs in the Windows account the call was made with.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ValidateUserFault))]
        string AuthenticateWithNtlmCredentials();

        [OperationContract]
        [FaultContract(typeof(ValidateUserFault))]
        string AuthenticateWithEmail(string email, string password);

        [OperationContract]
        [FaultContract(typeof(InvalidTokenFault))]
        void Logout(string token);

        /// <summary>
        /// Seconds left in the session of the token header.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        int GetRemainingSessionTime();

        [OperationContract]
        EAuthenticationMode GetAuthenticationMode();
    }
}
