using System.ServiceModel;
using System.ServiceModel.Channels;
using Authentication.Common;

namespace Advise.Authentication.Proxies
{
    /// <summary>
    /// Proxy of <see cref="IAuthenticationService"/>. It keeps the token of its last sign-in and
    /// sends it with <see cref="GetRemainingSessionTime"/>, which asks about the caller's session.
    /// Its users call it from several threads (UserManagementClient signs in from its start-up
    /// thread), so it is opened at once and makes one call at a time: Mono's ClientBase opens its
    /// channel factory on first use, and Mono's formatter fills its serializers on an operation's
    /// first call, both without a lock.
    /// </summary>
    public class AuthenticationServiceClient : ClientBase<IAuthenticationService>, IAuthenticationService
    {
        private readonly object _callLock = new object();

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
            lock (_callLock)
            {
                return Token = Channel.Authenticate(username, password);
            }
        }

        public string AuthenticateWithNtlmCredentials()
        {
            lock (_callLock)
            {
                return Token = Channel.AuthenticateWithNtlmCredentials();
            }
        }

        public string AuthenticateWithEmail(string email, string password)
        {
            lock (_callLock)
            {
                return Token = Channel.AuthenticateWithEmail(email, password);
            }
        }

        public void Logout(string token)
        {
            lock (_callLock)
            {
                Channel.Logout(token);
                if (token == Token)
                {
                    Token = null;
                }
            }
        }

        public int GetRemainingSessionTime()
        {
            lock (_callLock)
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
            lock (_callLock)
            {
                return Channel.GetAuthenticationMode();
            }
        }
    }
}
