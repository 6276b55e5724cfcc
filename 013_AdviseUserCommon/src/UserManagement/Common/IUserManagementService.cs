using System.ServiceModel;
using Authentication.Common;

namespace UserManagement.Common
{
    /// <summary>
    /// Administration of users, roles, groups and rights. A call may carry a session token in the
    /// header "Token" of <see cref="Fault.Namespace"/>; a token that names no session gives
    /// InvalidTokenFault, an expired one SessionExpiredFault. Every operation may also answer Fault
    /// when the store refuses the change. Fault comes first in each list: Mono's WCF sends a base
    /// Fault detail as the first listed fault type derived from it.
    /// </summary>
    [ServiceContract(Namespace = "http://www.vendor.example/XMLSchema/UserManagement/")]
    public interface IUserManagementService
    {
        #region Users

        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(ObjectAlreadyExistsFault))]
        [FaultContract(typeof(UnknownRoleFault))]
        [FaultContract(typeof(UnknownGroupFault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        void CreateUser(User user, string password);

        /// <summary>
        /// As CreateUser, and the user also gets the FormOnlyAuthentication role.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(ObjectAlreadyExistsFault))]
        [FaultContract(typeof(UnknownRoleFault))]
        [FaultContract(typeof(UnknownGroupFault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        void CreateFormAuthentifiedUser(User user, string password);

        /// <summary>
        /// Writes e-mail, roles and (when not null) groups of the named user.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(UnknownUserFault))]
        [FaultContract(typeof(UnknownRoleFault))]
        [FaultContract(typeof(UnknownGroupFault))]
        [FaultContract(typeof(ObjectAlreadyExistsFault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        void UpdateUser(User user);

        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(UnknownUserFault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        void ChangePassword(string username, string newPassword);

        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(UnknownUserFault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        void DeleteUser(string username);

        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        User[] GetUsers();

        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        void RefreshUsers();

        /// <summary>
        /// Creates the recovery account (or gives the existing one) the given roles.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(UnknownRoleFault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        void CreateRecoveryUser(string[] roles);

        /// <summary>
        /// The user whose session the token (a parameter here) names.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        User GetUserByToken(string token);

        /// <summary>
        /// Null when there is no such user.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        User GetUserByUsername(string username);

        /// <summary>
        /// Null when no user has this e-mail address.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        User GetUserByEmail(string email);

        #endregion

        #region Roles and rights

        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        string[] GetAllRoles();

        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(ObjectAlreadyExistsFault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        void CreateRole(string roleName);

        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(UnknownRoleFault))]
        [FaultContract(typeof(CannotDeleteObjectFault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        void DeleteRole(string roleName);

        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(UnknownRoleFault))]
        [FaultContract(typeof(ObjectAlreadyExistsFault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        void RenameRole(string roleName, string newRoleName);

        /// <summary>
        /// Sets the operations of the role's right on the whole object type (created if missing).
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(UnknownRoleFault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        void AddOrUpdateRoleRightOnObjectType(string rolename, string objectType, RightDetail[] rightDetails);

        /// <summary>
        /// Sets the operations of the role's right on one object (created if missing).
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(UnknownRoleFault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        void AddOrUpdateRoleRightOnObject(string rolename, string objectType, string objectId, EOperation[] operations);

        /// <summary>
        /// As AddOrUpdateRoleRightOnObject, with operations that may be named by text.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(UnknownRoleFault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        void AddOrUpdateRoleRightOnObjectComplex(string rolename, string objectType, string objectId, ComplexOperation[] operations);

        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(UnknownRoleFault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        Right[] GetRoleRights(string rolename);

        /// <summary>
        /// Deletes the role's right on the object (objectId null: on the object type).
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(UnknownRoleFault))]
        [FaultContract(typeof(UnknownRightFault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        void DeleteRoleRight(string rolename, string objectType, string objectId);

        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(UnknownRoleFault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        void DeleteAllRoleRights(string rolename);

        /// <summary>
        /// Deletes the rights of every role and group on the object type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        void DeleteAllRightsForObjectType(string objectType);

        /// <summary>
        /// Deletes the rights of every role and group on the object.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        void DeleteAllRightsForObject(string objectType, string objectId);

        /// <summary>
        /// One answer per question, in order.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(UnknownUserFault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        bool[] CanI(CanIDetail[] details);

        #endregion

        #region Groups

        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        string[] GetAllGroups();

        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(ObjectAlreadyExistsFault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        void CreateGroup(string groupName);

        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(UnknownGroupFault))]
        [FaultContract(typeof(CannotDeleteObjectFault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        void DeleteGroup(string groupName);

        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(UnknownGroupFault))]
        [FaultContract(typeof(ObjectAlreadyExistsFault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        void RenameGroup(string groupName, string newGroupName);

        /// <summary>
        /// Associates the group with the object: the group gets a right on it.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(UnknownGroupFault))]
        [FaultContract(typeof(ObjectAlreadyExistsFault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        void AddGroupObjectAssociation(string groupName, string objectType, string objectId);

        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(UnknownGroupFault))]
        [FaultContract(typeof(UnknownRightFault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        void DeleteGroupObjectAssociation(string groupName, string objectType, string objectId);

        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        string[] GetGroupsAssociatedToObject(string objectType, string objectId);

        #endregion

        /// <summary>
        /// The members of the contract's enumerations (EOperation, EObjectScope).
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Fault))]
        [FaultContract(typeof(InvalidTokenFault))]
        [FaultContract(typeof(SessionExpiredFault))]
        EnumEntry[] GetEnums();

        [OperationContract]
        [FaultContract(typeof(Fault))]
        string GetVersion();
    }
}
