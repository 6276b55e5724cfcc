/*
 * Client-side proxy for the user-management service: a ClientBase over IUserManagementService in
 * which each method forwards the call to the channel unchanged and returns its result. It sends no
 * token of its own. UserManagementService still serves calls without one, so the header is needed
 * only when a caller's session must be checked. Faults such as UnknownUserFault or
 * ObjectAlreadyExistsFault reach the caller as FaultException<T> raised by the channel.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace UserManagement.Common
{
    /// <summary>
    /// Proxy of <see cref="IUserManagementService"/>. The session token goes into the message
    /// header by the caller (Advise.Authentication.UnitOfWork does it).
    /// </summary>
    public class UserManagementServiceClient : ClientBase<IUserManagementService>, IUserManagementService
    {
        public UserManagementServiceClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        /// <summary>
        /// Uses the named configuration's binding but replaces its address with remoteAddress.
        /// </summary>
        public UserManagementServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public UserManagementServiceClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public void CreateUser(User user, string password)
        {
            Channel.CreateUser(user, password);
        }

        public void CreateFormAuthentifiedUser(User user, string password)
        {
            // The service adds the form-only role itself, so pass only the user's own roles.
            Channel.CreateFormAuthentifiedUser(user, password);
        }

        public void UpdateUser(User user)
        {
            Channel.UpdateUser(user);
        }

        public void ChangePassword(string username, string newPassword)
        {
            // No old password is asked for; the service overwrites the named user's password and
            // saves it.
            Channel.ChangePassword(username, newPassword);
        }

        public void DeleteUser(string username)
        {
            Channel.DeleteUser(username);
        }

        public User[] GetUsers()
        {
            return Channel.GetUsers();
        }

        public void RefreshUsers()
        {
            Channel.RefreshUsers();
        }

        /// <summary>
        /// No password is sent; the service gives a new recovery account the password it was
        /// configured with.
        /// </summary>
        public void CreateRecoveryUser(string[] roles)
        {
            Channel.CreateRecoveryUser(roles);
        }

        /// <summary>
        /// The token is passed as an argument, not as a header; the service turns it into a user
        /// name and faults with UnknownUserFault if that user no longer exists.
        /// </summary>
        public User GetUserByToken(string token)
        {
            return Channel.GetUserByToken(token);
        }

        public User GetUserByUsername(string username)
        {
            // Returns null rather than a fault when no such user exists, unlike GetUserByToken;
            // GetUserByEmail behaves the same way.
            return Channel.GetUserByUsername(username);
        }

        public User GetUserByEmail(string email)
        {
            return Channel.GetUserByEmail(email);
        }

        public string[] GetAllRoles()
        {
            return Channel.GetAllRoles();
        }

        public void CreateRole(string roleName)
        {
            Channel.CreateRole(roleName);
        }

        public void DeleteRole(string roleName)
        {
            Channel.DeleteRole(roleName);
        }

        public void RenameRole(string roleName, string newRoleName)
        {
            // The service faults with UnknownRoleFault if roleName does not exist and with
            // ObjectAlreadyExistsFault if newRoleName is already taken.
            Channel.RenameRole(roleName, newRoleName);
        }

        /// <summary>
        /// On the service side this replaces the whole detail list of the role's type-level right,
        /// or creates that right if it is missing.
        /// </summary>
        public void AddOrUpdateRoleRightOnObjectType(string rolename, string objectType, RightDetail[] rightDetails)
        {
            Channel.AddOrUpdateRoleRightOnObjectType(rolename, objectType, rightDetails);
        }

        public void AddOrUpdateRoleRightOnObject(string rolename, string objectType, string objectId, EOperation[] operations)
        {
            Channel.AddOrUpdateRoleRightOnObject(rolename, objectType, objectId, operations);
        }

        public void AddOrUpdateRoleRightOnObjectComplex(string rolename, string objectType, string objectId, ComplexOperation[] operations)
        {
            Channel.AddOrUpdateRoleRightOnObjectComplex(rolename, objectType, objectId, operations);
        }

        public Right[] GetRoleRights(string rolename)
        {
            return Channel.GetRoleRights(rolename);
        }

        /// <summary>
        /// Pass a null objectId to remove the type-level right; this method has no default value
        /// for it.
        /// </summary>
        public void DeleteRoleRight(string rolename, string objectType, string objectId)
        {
            Channel.DeleteRoleRight(rolename, objectType, objectId);
        }

        public void DeleteAllRoleRights(string rolename)
        {
            Channel.DeleteAllRoleRights(rolename);
        }

        public void DeleteAllRightsForObjectType(string objectType)
        {
            Channel.DeleteAllRightsForObjectType(objectType);
        }

        public void DeleteAllRightsForObject(string objectType, string objectId)
        {
            Channel.DeleteAllRightsForObject(objectType, objectId);
        }

        /// <summary>
        /// Results line up with details by index.
        /// </summary>
        public bool[] CanI(CanIDetail[] details)
        {
            return Channel.CanI(details);
        }

        public string[] GetAllGroups()
        {
            return Channel.GetAllGroups();
        }

        public void CreateGroup(string groupName)
        {
            Channel.CreateGroup(groupName);
        }

        public void DeleteGroup(string groupName)
        {
            Channel.DeleteGroup(groupName);
        }

        public void RenameGroup(string groupName, string newGroupName)
        {
            Channel.RenameGroup(groupName, newGroupName);
        }

        public void AddGroupObjectAssociation(string groupName, string objectType, string objectId)
        {
            Channel.AddGroupObjectAssociation(groupName, objectType, objectId);
        }

        public void DeleteGroupObjectAssociation(string groupName, string objectType, string objectId)
        {
            Channel.DeleteGroupObjectAssociation(groupName, objectType, objectId);
        }

        public string[] GetGroupsAssociatedToObject(string objectType, string objectId)
        {
            return Channel.GetGroupsAssociatedToObject(objectType, objectId);
        }

        public EnumEntry[] GetEnums()
        {
            return Channel.GetEnums();
        }

        /// <summary>
        /// Returns the version string of the service's assembly.
        /// </summary>
        public string GetVersion()
        {
            return Channel.GetVersion();
        }
    }
}
