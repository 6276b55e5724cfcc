/*
 * Entry point for the logic layer: it takes one IDataManager and hands out wrappers over users,
 * roles, groups and rights, each given the matching sub-manager so the wrapper can save or delete
 * its own entity. CreateGroup, CreateRole and CreateRight build wrappers around new entities from
 * EntityFactory without calling the data manager, so storing waits for the wrapper's Save. Get
 * methods return null when the data manager finds nothing, and list methods build a fresh wrapper
 * for every entity on each call, so two calls never share wrapper instances.
 */
using Authentication.Data.DomainObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using UserManagement.Core.Data.DataManagement;

namespace UserManagement.Logic
{
    public class LogicService
    {
        readonly IDataManager _manager;

        public LogicService(IDataManager manager)
        {
            this._manager = manager;
        }

        public UserLogic CreateUser(string userName, string password)
        {
            return new UserLogic(_manager.UserDataManager, userName, password);
        }
        
        public GroupLogic CreateGroup(String groupName)
        {
            return new GroupLogic(_manager.GroupDataManager, groupName);
        }

        /// <summary>
        /// Looks up by user name; a null result from the data manager becomes null here rather than
        /// a wrapper.
        /// </summary>
        public UserLogic GetUser(string userName)
        {
            var user = this._manager.UserDataManager.Get(userName);
            if(user == null)
            {
                return null;
            }
            return new UserLogic(this._manager.UserDataManager, user);
        }

        public UserLogic GetUserByEmail(string email)
        {
            var user = this._manager.UserDataManager.GetByEmail(email);
            if(user == null)
            {
                return null;
            }
            return new UserLogic(this._manager.UserDataManager, user);
        }

        public RoleLogic GetRole(string roleName)
        {
            var role = this._manager.RoleDataManager.Get(roleName);
            if(role == null)
            {
                return null;
            }
            return new RoleLogic(this._manager.RoleDataManager, role);
        }

        public GroupLogic GetGroup(string groupName)
        {
            var group = this._manager.GroupDataManager.Get(groupName);
            if(group == null)
            {
                return null;
            }
            return new GroupLogic(this._manager.GroupDataManager, group);
        }

        public IEnumerable<UserLogic> GetUsers()
        {
            var users = _manager.UserDataManager.GetAll();
            // ToList builds all wrappers at once, so the set of wrappers is fixed when the method
            // returns.
            return users.Select(u => new UserLogic(this._manager.UserDataManager, u)).ToList();
        }

        /// <summary>
        /// Refreshes the users from the store.
        /// </summary>
        public void RefreshUsers()
        {
            _manager.UserDataManager.RefreshUsers();
        }

        public RoleLogic CreateRole(string roleName)
        {
            return new RoleLogic(this._manager.RoleDataManager, roleName);
        }

        /// <summary>
        /// Returns the Name of each stored right for the given object type and id whose owner is a
        /// Group entity; rights owned by roles are left out. Ids compare with string equality, so a
        /// null objectId matches only rights with a null ObjectId.
        /// </summary>
        public IEnumerable<string> GetGroupsByObject(string objectType, string objectId)
        {
            // GetAll runs now, but the filter and projection are deferred and run again on every
            // enumeration of the result.
            var groupRights = _manager.RightDataManager
                .GetAll()
                .Where(right => right.ObjectType == objectType && right.ObjectId == objectId && right.RightsAssignable is Group);

            return groupRights.Select(s => s.Name);
        }


        public IEnumerable<RoleLogic> GetRoles()
        {
            // OfType keeps only Role entities from what GetAll returns.
            var roles = _manager.RoleDataManager.GetAll().OfType<Role>();
            return roles.Select(u => new RoleLogic(this._manager.RoleDataManager, u)).ToList();
        }

        public IEnumerable<GroupLogic> GetGroups()
        {
            var groups = _manager.GroupDataManager.GetAll().OfType<Group>();
            return groups.Select(u => new GroupLogic(this._manager.GroupDataManager, u)).ToList();
        }

        public RightLogic GetRight(IRightsAssignableLogic rightsAssignable, string objectType, string objectId = null)
        {
            // The cast throws InvalidCastException for an IRightsAssignableLogic that does not
            // also implement IRightsAssignableLogicInternal; GroupLogic and RoleLogic implement
            // both. A null objectId is passed on to the data manager as it is.
            var right = this._manager.RightDataManager.Get(((IRightsAssignableLogicInternal)rightsAssignable).RightsAssignable, objectType, objectId);

            if(right == null)
            {
                return null;
            }

            return new RightLogic(this._manager.RightDataManager, rightsAssignable, right);
        }

        public RightLogic CreateRight(IRightsAssignableLogic rightsAssignable, string objectType, string objectId = null, Logic.RightDetailLogic[] details = null)
        {
            // The new right is not added to the owner's Rights collection here; only rights in
            // that collection are merged into the owner entity by its Save.
            return new RightLogic(this._manager.RightDataManager, rightsAssignable, objectType, objectId, details);
        }

        public void DeleteAllRightsForObjectType(string objectType)
        {
            // Delegates to the right data manager; RightLogic wrappers already held in owners'
            // Rights collections stay there.
            this._manager.RightDataManager.DeleteAllRightsForObjectType(objectType);
        }

        public void DeleteAllRightsForObject(string objectType, string objectId)
        {
            this._manager.RightDataManager.DeleteAllRightsForObject(objectType, objectId);
        }

    }
}
