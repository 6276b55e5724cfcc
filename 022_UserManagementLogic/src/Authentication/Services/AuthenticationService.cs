using System.Linq;
using System.ServiceModel;
using System.Web.Security;
using Authentication.Common;
using UserManagement.Core.Data.DataManagement;

namespace Authentication.Services
{
    /// <summary>
    /// The authentication service: checks credentials with the membership provider
    /// (Membership.ValidateUser) and opens a session for each sign-in.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class AuthenticationService : IAuthenticationService
    {
        private readonly Sessions _sessions;
        private readonly EAuthenticationMode _mode;

        public AuthenticationService(Sessions sessions, EAuthenticationMode mode)
        {
            _sessions = sessions;
            _mode = mode;
        }

        public string Authenticate(string username, string password)
        {
            if (!Membership.ValidateUser(username, password))
            {
                throw Refused("Unknown user name or wrong password.");
            }
            // The session keeps the name as stored, whatever its case in the request.
            return _sessions.Open(Membership.GetUser(username).UserName);
        }

        /// <summary>
        /// Signs in the Windows account of the call, unless it is restricted to form sign-in. It
        /// needs a binding with Windows authentication; otherwise the call has no Windows account.
        /// </summary>
        public string AuthenticateWithNtlmCredentials()
        {
            var context = ServiceSecurityContext.Current;
            var identity = context == null ? null : context.WindowsIdentity;
            if (identity == null || identity.IsAnonymous)
            {
                throw Refused("The call carries no Windows credentials.");
            }
            var name = identity.Name.Substring(identity.Name.IndexOf('\\') + 1);
            var user = Membership.GetUser(name);
            if (user == null || Roles.GetRolesForUser(user.UserName).Contains(Constants.FormOnlyAuthenticationRoleName))
            {
                throw Refused("The Windows account '" + identity.Name + "' may not sign in.");
            }
            return _sessions.Open(user.UserName);
        }

        public string AuthenticateWithEmail(string email, string password)
        {
            var username = Membership.GetUserNameByEmail(email);
            if (username == null)
            {
                throw Refused("Unknown e-mail address or wrong password.");
            }
            return Authenticate(username, password);
        }

        public void Logout(string token)
        {
            _sessions.Close(token);
        }

        public int GetRemainingSessionTime()
        {
            return (int)_sessions.Remaining(Sessions.HeaderToken()).TotalSeconds;
        }

        public EAuthenticationMode GetAuthenticationMode()
        {
            return _mode;
        }

        private static FaultException<ValidateUserFault> Refused(string message)
        {
            return new FaultException<ValidateUserFault>(new ValidateUserFault(message), message);
        }
    }
}
