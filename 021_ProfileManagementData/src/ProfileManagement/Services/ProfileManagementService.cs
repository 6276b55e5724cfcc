/*
 * Serves the profile contract by mapping each call to one user's profile from ProfileFactory and
 * reading, writing or deleting a single key there. For the caller's own profile, Sessions turns
 * the header token into a user name. The ...ForUser variants first validate the caller and then
 * require the named user to exist in the Membership store. A missing key is reported as
 * KeyNotFoundFault instead of the data layer's exception. One instance serves every call and
 * shares only the Sessions reference.
 */
using System;
using System.ServiceModel;
using System.Web.Security;
using Authentication.Common;
using Authentication.Services;
using ProfileManagement.Common;
using ProfileManagement.Data;
using UserManagement.Common;

namespace ProfileManagement.Services
{
    /// <summary>
    /// The profile service over the users' profiles (<see cref="ProfileFactory"/>): key/value
    /// pairs of the caller (the user of the call's token header) or of a named user. A token
    /// header, when present, must name a live session.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ProfileManagementService : IProfileManagementService
    {
        private readonly Sessions _sessions;

        public ProfileManagementService(Sessions sessions)
        {
            _sessions = sessions;
        }

        public void SaveProfile(string key, string value)
        {
            // The write is not wrapped in OnMissingKey, so saving never turns into
            // KeyNotFoundFault.
            Profile(_sessions.UserName(Sessions.HeaderToken()))[key] = value;
        }

        public string GetProfile(string key)
        {
            return Read(_sessions.UserName(Sessions.HeaderToken()), key);
        }

        public void DeleteProfile(string key)
        {
            Delete(_sessions.UserName(Sessions.HeaderToken()), key);
        }

        public void SaveProfileForUser(string username, string key, string value)
        {
            // Caller runs first, so a bad token is refused before the named user is even looked
            // up.
            _sessions.Caller();
            Profile(Known(username))[key] = value;
        }

        public string GetProfileForUser(string username, string key)
        {
            _sessions.Caller();
            return Read(Known(username), key);
        }

        public void DeleteProfileForUser(string username, string key)
        {
            _sessions.Caller();
            Delete(Known(username), key);
        }

        public string GetVersion()
        {
            return GetType().Assembly.GetName().Version.ToString();
        }

        private static string Read(string username, string key)
        {
            return OnMissingKey(() => Profile(username)[key]);
        }

        private static void Delete(string username, string key)
        {
            OnMissingKey(() =>
            {
                Profile(username).Delete(key);
                // Returns the key only to fit OnMissingKey's Func<string>; the value is thrown
                // away.
                return key;
            });
        }

        private static string OnMissingKey(Func<string> access)
        {
            // Only Data.KeyNotFoundException is turned into the fault; any other exception goes on
            // as it was thrown.
            try
            {
                return access();
            }
            catch (Data.KeyNotFoundException)
            {
                throw new FaultException<KeyNotFoundFault>(new KeyNotFoundFault("The profile has no such key."), "The profile has no such key.");
            }
        }

        private static IProfile Profile(string username)
        {
            return ProfileFactory.GetUserProfile(username);
        }

        /// <summary>
        /// The name of an existing account; UnknownUserFault otherwise.
        /// </summary>
        private static string Known(string username)
        {
            // Existence is checked through ASP.NET Membership, not through user management, so the
            // name must be known to the membership provider.
            if (Membership.GetUser(username) == null)
            {
                throw new FaultException<UnknownUserFault>(new UnknownUserFault("There is no user '" + username + "'."), "There is no user '" + username + "'.");
            }
            return username;
        }
    }
}
