using System.ServiceModel;
using System.ServiceModel.Channels;
using Authentication.Common;

namespace Advise.Authentication.Proxies
{
    /// <summary>
    /// Proxy of <see cref="IAuthenticationService"/>. It keeps the token of its last sign-in and
    /// sends it with <see cref="GetRemainingSessionTime"/>, which asks about the caller's session.
    /// It is opened at once: its users call it from several threads (UserManagementClient signs in
    /// from its start-up thread), and Mono's ClientBase opens its channel factory on first use
    /// without a lock, so two first calls at the same time fail.
    /// </summary>
    public class AuthenticationServiceClient : ClientBase<IAuthenticationService>, IAuthenticationService
    {
        public AuthenticationServiceClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
            Open();
        }

        public AuthenticationServiceClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
            Open();
        }

        /// <summary>
        /// Token of the last sign-in through this proxy; null after its logout.
        /// </summary>
        public string Token { get; private set; }

        public string Authenticate(string username, string password)
        {
            return Token = Channel.Authenticate(username, password);
        }

        public string AuthenticateWithNtlmCredentials()
        {
            return Token = Channel.AuthenticateWithNtlmCredentials();
        }

        public string AuthenticateWithEmail(string email, string password)
        {
            return Token = Channel.AuthenticateWithEmail(email, password);
        }

        public void Logout(string token)
        {
            Channel.Logout(token);
            if (token == Token)
            {
                Token = null;
            }
        }

        public int GetRemainingSessionTime()
        {
            using (new OperationContextScope(InnerChannel))
            {
                if (Token != null)
                {
                    OperationContext.Current.OutgoingMessageHeaders.Add(MessageHeader.CreateHeader("Token", Fault.Namespace, Token));
                }
                return Channel.GetRemainingSessionTime();
            }
        }

        public EAuthenticationMode GetAuthenticationMode()
        {
            return Channel.GetAuthenticationMode();
        }
    }
}
