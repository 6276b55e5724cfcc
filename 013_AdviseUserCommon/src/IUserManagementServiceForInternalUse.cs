/*
 * Declares the one interface through which the Advise services reach user management, joining
 * sign-in (IAuthenticationService) and profiles (IProfileManagementService) with users, roles,
 * rights and groups. Many operations come in a family: a plain form, a form taking an explicit
 * token, and an ...Internal form; which token each one sends is up to the implementation. Inside
 * the namespace, the User alias fixes User to UserManagement.Common.User. The interface does not
 * extend IDisposable, so a holder releases its implementation through Close.
 */
using System.Collections.Generic;
using Authentication.Common;
using ProfileManagement.Common;
using UserManagement.Common;
using IAuthenticationService = Authentication.Common.IAuthenticationService;

namespace Advise.User.Common
{
    using User = global::UserManagement.Common.User;

    /// <summary>
    /// What the Advise services use of user management: the user-management service's operations
    /// (with or without a caller's token, or with the client's own token for the ...Internal ones),
    /// sign-in and profiles.
    /// </summary>
    public interface IUserManagementServiceForInternalUse : IAuthenticationService, IProfileManagementService
    {
        void CreateUser(User user, string password);
        /// <summary>
        /// UserManagementService's operation of this name adds the form-only role to the user's
        /// roles itself, so callers pass only the user's own roles.
        /// </summary>
        void CreateFormAuthentifiedUser(User user, string password);
        void CreateFormAuthentifiedUser(User user, string password, string token);
        void UpdateUser(User user);
        void ChangePassword(string username, string newPassword);
        void DeleteUser(string username);
        User GetUserByUsername(string username);
        User[] GetUsers();
        User[] GetUsers(string token);
        void RefreshUsers();
        /// <summary>
        /// On the service side this creates the recovery account if it is absent and then gives it
        /// exactly these roles.
        /// </summary>
        void CreateRecoveryUser(string[] roles);
        void CreateRole(string roleName);
        string[] GetAllRoles();
        User GetUserByToken(string token);
        string[] GetAllRoles(string token);
        string[] GetAllRolesInternal();
        void CreateRoleIfNotExists(string[] roles, string oldRoleName, string roleName, string token);
        void CheckIfRoleExists(string[] roles, string roleName);
        void CreateRole(string roleName, string token);
        User GetUserByUsername(string username, string token);
        User GetUserByUsernameInternal(string username);
        void CreateUser(User user, string password, string token);
        void UpdateUser(User user, string token);
        void Close();
        void AddOrUpdateRoleRightOnObjectType(string rolename, string objectType, RightDetail[] rightDetails);
        void AddOrUpdateRoleRightOnObjectType(string rolename, string objectType, RightDetail[] rightDetails, string token);
        void AddOrUpdateRoleRightOnObjectTypeInternal(string rolename, string objectType, RightDetail[] rightDetails);
        void AddOrUpdateRoleRightOnObject(string rolename, string objectType, string objectId, EOperation[] operations);
        Right[] GetRoleRights(string rolename);
        Right[] GetRoleRights(string rolename, string token);
        Right[] GetRoleRightsInternal(string rolename);
        /// <summary>
        /// An objectId of null selects the right on the object type as a whole, because the service
        /// stores type-level rights with a null id and matches rights by plain equality on type and
        /// id. The default value applies only to calls made through this interface type.
        /// </summary>
        void DeleteRoleRight(string rolename, string objectType, string objectId = null);
        void DeleteAllRoleRights(string rolename);
        /// <summary>
        /// The service returns one bool per detail, in the same order as the details.
        /// </summary>
        bool[] CanI(CanIDetail[] details);
        void CreateGroup(string groupName);
        void DeleteGroup(string groupName);
        void RenameGroup(string groupName, string newGroupName);
        void RenameGroupInternal(string groupName, string newGroupName);
        void DeleteAllRightsForObjectType(string objectType);
        void DeleteAllRightsForObject(string objectType, string objectId);
        void DeleteRole(string roleName);
        void DeleteRole(string roleName, string token);
        void RenameRole(string roleName, string newRoleName);
        void RenameRole(string roleName, string newRoleName, string token);
        string[] GetAllGroups();
        User[] GetUsersInternal();
        void UpdateUserInternal(User user);
        string[] GetAllGroupsInternal();
        void CreateGroupInternal(string groupName);
        void AddGroupObjectAssociation(string groupName, string objectType, string objectId);
        void DeleteGroupObjectAssociation(string groupName, string objectType, string objectId);
        string[] GetGroupsAssociatedToObject(string objectType, string objectId);
        EnumEntry[] GetEnums();
        void AddOrUpdateRoleRightOnObjectComplex(string rolename, string objectType, string objectId, ComplexOperation[] operations);
        User GetUserByEmail(string email);
        /// <summary>
        /// Takes one role and a list of object types, each with its right details; a List of pairs
        /// keeps the given order and allows a key to repeat, which a dictionary would not.
        /// </summary>
        void InitializeRights(string role, List<KeyValuePair<string, RightDetail[]>> expectedRights);
    }
}
