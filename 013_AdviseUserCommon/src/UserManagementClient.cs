/*
 * Implements the user-management client: every user, role, right and group call is forwarded to a
 * remote endpoint, while authentication and profile calls go straight to the two injected
 * services. Each remote call runs through ExecuteOnServer, which opens a short-lived UnitOfWork
 * with the caller's token, strips its prefix and runs a lambda that may copy the server's reply
 * into a local. Methods ending in Internal first wait on the _initialized event and then use the
 * service token that Initialize stores. Initialize, handed to ConnectionTester as a callback, logs
 * in, checks and creates roles and built-in accounts, then saves the token and signals the event.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Advise.Authentication;
using Advise.Authentication.Proxies;
using Advise.Common.Tools.Logging;
using Advise.Core.Logic.Services;
using Advise.UserManagement;
using Authentication.Common;
using ProfileManagement.Common;
using ProjectBase.Tools.Logging;
using ProjectBase.WCF.Client;
using UserManagement.Common;
using IAuthenticationService = Authentication.Common.IAuthenticationService;
using ObjectAlreadyExistsFault = UserManagement.Common.ObjectAlreadyExistsFault;

namespace Advise.User.Common
{
    using User = global::UserManagement.Common.User;

    public class UserManagementClient : IUserManagementServiceForInternalUse
    {
        /// <summary>
        /// Created in the constructor with Initialize and UnhandledException as its callbacks;
        /// Close disposes it.
        /// </summary>
        private readonly ConnectionTester _connectionTest;
        private readonly IAuthenticationService _authenticationService;
        private readonly IProfileManagementService _profileManagementService;
        /// <summary>
        /// Service token used by every Internal method; Initialize sets it, and
        /// ExecuteOnServerInternal replaces it when the session expires.
        /// </summary>
        private string _token;
        /// <summary>
        /// Starts unset, so Internal calls block until Initialize has finished all of its setup
        /// steps.
        /// </summary>
        private readonly ManualResetEvent _initialized;

        public UserManagementClient(IAuthenticationService authenticationService, IProfileManagementService profileManagementService)
        {
            _authenticationService = authenticationService;
            _profileManagementService = profileManagementService;

            _initialized = new ManualResetEvent(false);

            _connectionTest = new ConnectionTester(Initialize, UnhandledException);
        }

        #region IUserManagementService

        /// <summary>
        /// Passes a null token, so the UnitOfWork is opened without a caller token.
        /// </summary>
        public void CreateUser(User user, string password)
        {
            CreateUser(user, password, null);
        }

        public void CreateFormAuthentifiedUser(User user, string password)
        {
            CreateFormAuthentifiedUser(user, password, null);
        }

        /// <summary>
        /// Unlike CreateUser, this does not run AssignFormOnlyAuthenticationIfNeeded, so the user
        /// is sent with exactly the roles given.
        /// </summary>
        public void CreateFormAuthentifiedUser(User user, string password, string token)
        {
            ExecuteOnServer(s => s.CreateFormAuthentifiedUser(user, password), token);
        }

        public void UpdateUser(User user)
        {
            UpdateUser(user, null);
        }

        public void ChangePassword(string username, string newPassword)
        {
            ExecuteOnServer(s => s.ChangePassword(username, newPassword));
        }

        public void DeleteUser(string username)
        {
            ExecuteOnServer(s => s.DeleteUser(username));
        }

        public User GetUserByUsername(string username)
        {
            return GetUserByUsername(username, null);
        }

        public User[] GetUsers()
        {
            User[] users = null;
            // The lambda writes into the local; if the action never runs, null is returned.
            ExecuteOnServer(s => users = s.GetUsers());

            return users;
        }

        public User[] GetUsers(string token)
        {
            User[] users = null;
            ExecuteOnServer(s => users = s.GetUsers(), token);
            return users;
        }

        public void RefreshUsers()
        {
            ExecuteOnServer(s => s.RefreshUsers());
        }

        public void CreateRecoveryUser(string[] roles)
        {
            ExecuteOnServer(s => s.CreateRecoveryUser(roles));
        }

        public void CreateRole(string roleName)
        {
            CreateRole(roleName, null);
        }

        public string[] GetAllRoles()
        {
            return GetAllRoles(null);
        }

        public User GetUserByToken(string token)
        {
            User user = null;
            ExecuteOnServer(s => user = s.GetUserByToken(token));

            return user;
        }

        public string[] GetAllRoles(string token)
        {
            string[] roles = null;
            ExecuteOnServer(s => roles = s.GetAllRoles(), token);

            return roles;
        }

        public string[] GetAllRolesInternal()
        {
            string[] roles = null;
            ExecuteOnServerInternal(s => roles = s.GetAllRoles());

            return roles;
        }

        /// <summary>
        /// Chooses one of three outcomes. If a legacy name is given, is present, and the new name
        /// is absent, the role is renamed. Otherwise, if the new name is absent, it is created. If
        /// neither applies, nothing is done. For example, roles ["A"] with old "A" and new "B"
        /// renames A to B, while roles ["A","B"] only logs. The roles array is not refreshed
        /// afterwards, and it must be non-null.
        /// </summary>
        public void CreateRoleIfNotExists(string[] roles, string oldRoleName, string roleName, string token)
        {
            try
            {
                if ((!string.IsNullOrEmpty(oldRoleName)) && roles.Contains(oldRoleName) && !roles.Contains(roleName))
                {
                    LoggerHelper.Logger.Log(LogSeverity.Info, string.Format("CreateRoleIfNotExists: Rename role '{0}' to '{1}", oldRoleName, roleName));
                    RenameRole(oldRoleName, roleName, token);
                }
                else if (!roles.Contains(roleName))
                {
                    LoggerHelper.Logger.Log(LogSeverity.Info, string.Format("CreateRoleIfNotExists: Create role '{0}'", roleName));

                    CreateRole(roleName, token);
                }
                else
                {
                    LoggerHelper.Logger.Log(LogSeverity.Info, string.Format("CreateRoleIfNotExists: role '{0}' already exists.", roleName));
                }
            }
            catch (FaultException<ObjectAlreadyExistsFault> e)
            {
                LoggerHelper.Logger.Log(LogSeverity.Info, string.Format("CreateRoleIfNotExists: role '{0}' already exists."+Environment.NewLine+e.Message + " / " + e.StackTrace, roleName));
            }
        }

        /// <summary>
        /// Throws UserManagementException when the role is absent; the caller gets no other signal.
        /// </summary>
        public void CheckIfRoleExists(string[] roles, string roleName)
        {
            if (!roles.Contains(roleName))
            {
                var message = string.Format("The role name '{0}' is required, please check the authentication service. ", roleName);
                throw new UserManagementException(message);
            }
        }

        public void CreateRole(string roleName, string token)
        {
            ExecuteOnServer(s => s.CreateRole(roleName), token);
        }

        public User GetUserByUsername(string username, string token)
        {
            User user = null;
            ExecuteOnServer(s => user = s.GetUserByUsername(username), token);

            return user;
        }

        public User GetUserByUsernameInternal(string username)
        {
            User user = null;
            ExecuteOnServerInternal(s => user = s.GetUserByUsername(username));

            return user;
        }

        public void CreateUser(User user, string password, string token)
        {
            // Runs before sending, so a user holding the internal or third-party role also gets
            // FormOnlyAuthentication added.
            AssignFormOnlyAuthenticationIfNeeded(user);

            ExecuteOnServer(s => s.CreateUser(user, password), token);
        }

        public void UpdateUser(User user, string token)
        {
            AssignFormOnlyAuthenticationIfNeeded(user);

            ExecuteOnServer(s => s.UpdateUser(user), token);
        }
        #endregion

        #region IAuthenticationService Members

        /// <summary>
        /// Disposes only the connection tester; the injected authentication and profile services
        /// are left as they are.
        /// </summary>
        public void Close()
        {
            _connectionTest.Dispose();
        }

        /// <summary>
        /// The authentication and profile members below forward straight to the injected services
        /// and skip the UnitOfWork and token handling.
        /// </summary>
        public string Authenticate(string username, string password)
        {
            return _authenticationService.Authenticate(username, password);
        }

        public string AuthenticateWithNtlmCredentials()
        {
            return _authenticationService.AuthenticateWithNtlmCredentials();
        }

        public string AuthenticateWithEmail(string email, string password)
        {
            return _authenticationService.AuthenticateWithEmail(email, password);
        }

        public void Logout(string token)
        {
            _authenticationService.Logout(token);
        }

        public int GetRemainingSessionTime()
        {
            return _authenticationService.GetRemainingSessionTime();
        }

        public EAuthenticationMode GetAuthenticationMode()
        {
            return _authenticationService.GetAuthenticationMode();
        }

        #endregion

        #region IProfileManagementService Members

        public void SaveProfile(string key, string value)
        {
            _profileManagementService.SaveProfile(key,value);
        }

        public string GetProfile(string key)
        {
            return _profileManagementService.GetProfile(key);
        }

        public void DeleteProfile(string key)
        {
            _profileManagementService.DeleteProfile(key);
        }

        public void SaveProfileForUser(string username, string key, string value)
        {
            _profileManagementService.SaveProfileForUser(username,key,value);
        }

        public string GetProfileForUser(string username, string key)
        {
            return _profileManagementService.GetProfileForUser(username,key);
        }

        public void DeleteProfileForUser(string username, string key)
        {
            _profileManagementService.DeleteProfileForUser(username,key);
        }

        #endregion

        #region Logic

        public void AddOrUpdateRoleRightOnObjectType(string rolename, string objectType, RightDetail[] rightDetails)
        {
            AddOrUpdateRoleRightOnObjectType(rolename,objectType,rightDetails,null);
        }

        public void AddOrUpdateRoleRightOnObjectType(string rolename, string objectType, RightDetail[] rightDetails, string token)
        {
            // Runs with the caller's token; the Internal variant below uses the service token
            // instead.
            ExecuteOnServer(s => s.AddOrUpdateRoleRightOnObjectType(rolename, objectType, rightDetails), token);
        }

        public void AddOrUpdateRoleRightOnObjectTypeInternal(string rolename, string objectType, RightDetail[] rightDetails)
        {
            ExecuteOnServerInternal(s => s.AddOrUpdateRoleRightOnObjectType(rolename, objectType, rightDetails));
        }

        /// <summary>
        /// Overloads without a token parameter pass null to ExecuteOnServer.
        /// </summary>
        public void AddOrUpdateRoleRightOnObject(string rolename, string objectType, string objectId, EOperation[] operations)
        {
            ExecuteOnServer(s => s.AddOrUpdateRoleRightOnObject(rolename, objectType, objectId, operations));
        }

        public Right[] GetRoleRights(string rolename)
        {
            return GetRoleRights(rolename, null);
        }

        public Right[] GetRoleRights(string rolename, string token)
        {
            Right[] result = null;
            ExecuteOnServer(s => result = s.GetRoleRights(rolename), token);
            return result;
        }

        public Right[] GetRoleRightsInternal(string rolename)
        {
            Right[] result = null;
            ExecuteOnServerInternal(s => result = s.GetRoleRights(rolename));
            return result;
        }

        public void DeleteRoleRight(string rolename, string objectType, string objectId = null)
        {
            ExecuteOnServer(s => s.DeleteRoleRight(rolename, objectType, objectId));
        }

        public void DeleteAllRoleRights(string rolename)
        {
            ExecuteOnServer(s => s.DeleteAllRoleRights(rolename));
        }

        public bool[] CanI(CanIDetail[] details)
        {
            bool[] result = null;
            ExecuteOnServer(s => result = s.CanI(details));
            return result;
        }

        public void CreateGroup(string groupName)
        {
            ExecuteOnServer(s => s.CreateGroup(groupName));
        }

        public void DeleteGroup(string groupName)
        {
            ExecuteOnServer(s => s.DeleteGroup(groupName));
        }

        public void RenameGroup(string groupName, string newGroupName)
        {
            ExecuteOnServer(s => s.RenameGroup(groupName,newGroupName));
        }

        public void RenameGroupInternal(string groupName, string newGroupName)
        {
            ExecuteOnServerInternal(s => s.RenameGroup(groupName, newGroupName));
        }

        public void DeleteAllRightsForObjectType(string objectType)
        {
            ExecuteOnServer(s => s.DeleteAllRightsForObjectType(objectType));
        }

        public void DeleteAllRightsForObject(string objectType, string objectId)
        {
            ExecuteOnServer(s => s.DeleteAllRightsForObject(objectType, objectId));
        }

        public void DeleteRole(string roleName)
        {
            ExecuteOnServer(s => s.DeleteRole(roleName));
        }

        public void DeleteRole(string roleName, string token)
        {
            ExecuteOnServer(s => s.DeleteRole(roleName), token);
        }

        public void RenameRole(string roleName, string newRoleName)
        {
            ExecuteOnServer(s => s.RenameRole(roleName, newRoleName));
        }

        public void RenameRole(string roleName, string newRoleName, string token)
        {
            ExecuteOnServer(s => s.RenameRole(roleName,newRoleName), token);
        }

        public string[] GetAllGroups()
        {
            string[] ret = null;
            ExecuteOnServer(s => ret = s.GetAllGroups());
            return ret;
        }

        public User[] GetUsersInternal()
        {
            User[] users = null;
            ExecuteOnServerInternal(s => users = s.GetUsers());

            return users;
        }

        public void UpdateUserInternal(User user)
        {
            ExecuteOnServerInternal(s => s.UpdateUser(user));
        }

        public string[] GetAllGroupsInternal()
        {
            string[] ret = null;
            ExecuteOnServerInternal(s => ret = s.GetAllGroups());
            return ret;
        }

        public void CreateGroupInternal(string groupName)
        {
            ExecuteOnServerInternal(s => s.CreateGroup(groupName));
        }

        public void AddGroupObjectAssociation(string groupName, string objectType, string objectId)
        {
            ExecuteOnServerInternal(s => s.AddGroupObjectAssociation(groupName, objectType, objectId));
        }

        public void DeleteGroupObjectAssociation(string groupName, string objectType, string objectId)
        {
            ExecuteOnServerInternal(s => s.DeleteGroupObjectAssociation(groupName, objectType, objectId));
        }

        public string[] GetGroupsAssociatedToObject(string objectType, string objectId)
        {
            string[] ret = null;
            ExecuteOnServerInternal(s => ret = s.GetGroupsAssociatedToObject(objectType, objectId));
            return ret;
        }
        #endregion

        public EnumEntry[] GetEnums()
        {
            EnumEntry[] ret = null;
            ExecuteOnServerInternal(s => ret = s.GetEnums());
            return ret;
        }


        public void AddOrUpdateRoleRightOnObjectComplex(string rolename, string objectType, string objectId, ComplexOperation[] operations)
        {
            ExecuteOnServer(s => s.AddOrUpdateRoleRightOnObjectComplex(rolename, objectType, objectId, operations));
        }

        public User GetUserByEmail(string email)
        {
            User user = null;
            ExecuteOnServer(s => user = s.GetUserByEmail(email));

            return user;
        }

        public string GetVersion()
        {
            // Starts as string.Empty, so if the server call does not assign it, the result is
            // empty rather than null.
            var ret = string.Empty;
            ExecuteOnServer(s => ret = s.GetVersion());
            return ret;
        }


        /// <summary>
        /// Given to ConnectionTester as its error callback; it only logs the exception.
        /// </summary>
        private void UnhandledException(Exception e)
        {
            LoggerHelper.Logger.LogError(e);
        }

        /// <summary>
        /// Runs as ConnectionTester's callback. It tries the administrator account first and falls
        /// back to the internal account only when the server rejects the credentials with
        /// ValidateUserFault. Any other fault propagates.
        /// </summary>
        private void Initialize()
        {
            string token;

            try
            {
                LoggerHelper.Logger.Log(LogSeverity.Info, "Trying to connect to Authentication Service...");
                token = _authenticationService.Authenticate("administrator", "<ADMIN_PASSWORD>");
            }
            catch (FaultException<ValidateUserFault>)
            {
                try
                {
                    token = _authenticationService.Authenticate("evsinternal", "<INTERNAL_PASSWORD>");
                }
                catch (FaultException<ValidateUserFault>)
                {
                    // Both logins were rejected, so setup stops here: no token is stored and the
                    // event stays unset.
                    throw new UserManagementException("UserManagementClient failed to connect with known credentials to authentication service. You need to reset the Administrator password to its default value.");
                }
            }

            // Setup runs before _token is stored and _initialized is set. Every call inside it
            // uses the token-taking public overloads, because an Internal method would wait
            // forever on the unset event.
            Initialize(token);
            _token = token;
            _initialized.Set();
            LoggerHelper.Logger.Log(LogSeverity.Info, "Authentication Service initialized!");
        }

        private void Initialize(string token)
        {
            // Fetched once; the same array is used to decide on every rename and create call
            // below.
            var roles = GetAllRoles(token);

            // Both roles must already exist on the server; a missing one throws and aborts
            // initialization.
            CheckIfRoleExists(roles, "TORBETOR Administrator");
            CheckIfRoleExists(roles, "FormOnlyAuthentication");

            
            // Each call passes the enum member's name as the legacy name, so an old role is
            // renamed to the spaced display name rather than duplicated.
            CreateRoleIfNotExists(roles, ERole.XsquareMonitoring.ToString(), "Xsquare Monitoring", token);
            CreateRoleIfNotExists(roles, ERole.XsquareConfiguration.ToString(), "Xsquare Configuration", token);
            CreateRoleIfNotExists(roles, ERole.XsquareInternal.ToString(), "Xsquare Internal", token);  
            CreateRoleIfNotExists(roles, ERole.XsquareThirdParty.ToString(), "Xsquare ThirdParty", token);

        
            // The empty legacy name skips the rename branch, so this role can only be created.
            CreateRoleIfNotExists(roles, "", "Xsquare JobManager", token);

            // The code expects this account to exist; its Roles are read without a null check.
            var administratorUser = GetUserByUsername("administrator", token);
            if(!administratorUser.Roles.Contains("TORBETOR Administrator"))
            {
                var newRoles = administratorUser.Roles.ToList();
                newRoles.Add("TORBETOR Administrator");
                administratorUser.Roles = newRoles.ToArray();
                LoggerHelper.Logger.Log(LogSeverity.Info, string.Format("Initialize: Add role '{0}' to user '{1}'", newRoles.Last(), administratorUser.Username));
                UpdateUser(administratorUser, token);
            }

            // Runs before the FormOnlyAuthentication pass at 531. Accounts created here hold the
            // internal or job-manager role and have not gone through
            // AssignFormOnlyAuthenticationIfNeeded.
            CreateTorbetorInternalUserIfNeeded(token);
            CreateXsquareJobManagerUserIfNeeded(token);

            // Catches users created above, because CreateFormAuthentifiedUser does not add
            // FormOnlyAuthentication itself.
            AssignFormOnlyAuthenticationToExistingUsersIfNeeded(token);
        }

        private void CreateXsquareJobManagerUserIfNeeded(string token)
        {
            // A null result means the account does not exist, and only then is it created.
            var user = GetUserByUsername("XsqJobManager", token);
            if (user == null)
            {
                CreateFormAuthentifiedUser(new User
                    {
                        Username = "XsqJobManager",
                        Roles = new string[]{ "Xsquare JobManager" }
                    }, "<JOB_MANAGER_PASSWORD>", token);
            }
        }

        private void CreateTorbetorInternalUserIfNeeded(string token)
        {
            var torbetorInternalUser = GetUserByUsername("evsinternal", token);
            if (torbetorInternalUser == null)
            {
                CreateFormAuthentifiedUser(new User
                    {
                        Username = "evsinternal",
                        Roles = new[] { "Xsquare Internal" }
                    }, "<INTERNAL_PASSWORD>", token);
            }
            else
            {
                // AssignRole does nothing if the role is already present, but UpdateUser is still
                // sent on every run.
                AssignRole(torbetorInternalUser, "Xsquare Internal");
                UpdateUser(torbetorInternalUser, token);
            }
        }

        /// <summary>
        /// Adds the role to the User objects fetched here that lack it, then stores each of them
        /// through UpdateUser.
        /// </summary>
        private void AssignFormOnlyAuthenticationToExistingUsersIfNeeded(string token)
        {
            var users = GetUsers(token);
            // Skips users who already hold FormOnlyAuthentication, so a repeat run sends no
            // updates for them. Users holding neither trigger role are also excluded.
            var usersWhoNeeds = users.Where(user => NeddToAddFormOnlyRole(user.Roles) && !user.Roles.Contains("FormOnlyAuthentication"));
            foreach (var user in usersWhoNeeds)
            {
                AssignFormOnlyAuthenticationIfNeeded(user);    
                UpdateUser(user, token);
            }
        }

        /// <summary>
        /// Only changes the in-memory User; the caller must send it with CreateUser or UpdateUser.
        /// </summary>
        private void AssignFormOnlyAuthenticationIfNeeded(User user)
        {
            if (NeddToAddFormOnlyRole(user.Roles))
            {
                AssignRole(user, "FormOnlyAuthentication");       
            }
        }

        /// <summary>
        /// A null user is ignored. Otherwise the role is appended once, and the log notes that
        /// nothing has been saved yet.
        /// </summary>
        private void AssignRole(User user, string role)
        {            
            if(user != null && !user.Roles.Contains(role))
            {
                var newRoles = user.Roles.ToList();
                newRoles.Add(role);
                user.Roles = newRoles.ToArray();
                LoggerHelper.Logger.Log(LogSeverity.Info, string.Format("Add role '{0}' to user '{1}' (not yet persisted)", newRoles.Last(), user.Username));
            }
        }

        /// <summary>
        /// Binds the generic unit of work to the userManagementServiceEndpoint configuration name;
        /// the parameterless form passes a null token.
        /// </summary>
        private class UnitOfWork : UnitOfWork<UserManagementServiceClient, IUserManagementService>
        {
            public UnitOfWork() : base(null, "userManagementServiceEndpoint") { }

            public UnitOfWork(string token): base(token, "userManagementServiceEndpoint") { }
        }

        /// <summary>
        /// Each call opens its own UnitOfWork and disposes it when the action returns or throws.
        /// The token prefix is removed before the action runs.
        /// </summary>
        private void ExecuteOnServer(Action<UserManagementServiceClient> action, string token = null)
        {
            using (var unitOfWork = new UnitOfWork(token))
            {
                unitOfWork.Token  = TokenHelper.RemovePrefix(unitOfWork.Token);
                unitOfWork.ExecuteOnServer(action);
            }
        }

        private void ExecuteOnServerInternal(Action<UserManagementServiceClient> action)
        {
            // Blocks until Initialize has signalled; if initialization keeps failing, the caller
            // waits indefinitely.
            _initialized.WaitOne();

            try
            {
                ExecuteOnServer(action, _token);
            }
            catch (FaultException<SessionExpiredFault>)
            {
                _token = _authenticationService.Authenticate("evsinternal", "<INTERNAL_PASSWORD>");
                ExecuteOnServer(action, _token);
            }
        }

        /// <summary>
        /// Rebuilds a role's rights. It first deletes them all, then reads back what remains. Any
        /// failure in those two steps is only logged, and existingRights stays null in that case.
        /// </summary>
        public void InitializeRights(string role, List<KeyValuePair<string, RightDetail[]>> expectedRights)
        {
            Right[] existingRights = null;

            try
            {
                ExecuteOnServerInternal(s => s.DeleteAllRoleRights(role));
       
                ExecuteOnServerInternal(s =>existingRights = s.GetRoleRights(role));
            }
            catch (Exception e)
            {
                LoggerHelper.Logger.Log(LogSeverity.Error, string.Format("InitializeRights on role {0}: {1} - {2}'", role, e.Message, e.StackTrace));
            }


            foreach (var expectedRight in expectedRights)
            {
                // Without a readable current state, each expected right is written
                // unconditionally.
                if (existingRights == null)
                {
                    ExecuteOnServerInternal(s => s.AddOrUpdateRoleRightOnObjectType(role.ToString(CultureInfo.InvariantCulture), expectedRight.Key, expectedRight.Value));
                }
                else
                {
                    // Matches by object type only; a right is skipped when its details equal the
                    // expected ones, and otherwise it is written.
                    var right = existingRights.FirstOrDefault(x => x.ObjectType == expectedRight.Key);
                    if (right != null && CompareRightDetails(right.Details, expectedRight.Value))
                        continue;

                    ExecuteOnServerInternal(s => s.AddOrUpdateRoleRightOnObjectType(role.ToString(CultureInfo.InvariantCulture), expectedRight.Key,expectedRight.Value));
                }
            }
        }

        /// <summary>
        /// Lengths must match, and each existing detail must equal some expected detail. For
        /// example, existing [Read] against expected [Read, Write] fails on length. Existing [Read]
        /// against expected [Read] passes.
        /// </summary>
        private bool CompareRightDetails(RightDetailResponse[] existingDetails, RightDetail[] expectedDetails)
        {
            if (existingDetails.Length != expectedDetails.Length)
                return false;

            return existingDetails.All(rightDetail => expectedDetails.Any(r => CompareRightDetails(rightDetail, r)));
        }

        /// <summary>
        /// Scopes must be both null or both set, and a null existing Operation never matches. The
        /// enum values are compared to the server's strings through ToString.
        /// </summary>
        private bool CompareRightDetails(RightDetailResponse existingDetail, RightDetail expectedDetail)
        {
            if(existingDetail.ObjectScope == null && expectedDetail.ObjectScope != null)
                return false;

            if (existingDetail.ObjectScope != null && expectedDetail.ObjectScope == null)
                return false;

            if (existingDetail.Operation == null)
                return false;

            // With no scope on either side, only the operation text decides; for example, "Read"
            // against Operation Read gives true.
            if (existingDetail.ObjectScope == null && expectedDetail.ObjectScope == null && existingDetail.Operation == expectedDetail.Operation.ToString())
                return true;

            return existingDetail.ObjectScope == expectedDetail.ObjectScope.ToString() && existingDetail.Operation == expectedDetail.Operation.ToString();
        }

        /// <summary>
        /// Returns true when any role equals either of the two literal names; an empty role list
        /// gives false.
        /// </summary>
        private bool NeddToAddFormOnlyRole(IEnumerable<string> existingRoles)
        {
            return existingRoles.Any(r => r == "Xsquare Internal" || r == "Xsquare ThirdParty");
        }
    }
}
