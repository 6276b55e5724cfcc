/*
 * Manages roles in two stores, the ASP.NET role provider behind Roles and the repository behind
 * the unit of work, and keeps the shared cache in step. Create goes through the provider first and
 * then reads the new role from the repository; Save accepts only a role obtained that way. Rename
 * builds a new role, moves users and rights onto it, and removes the old one through Delete.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Provider;
using System.Linq;
using System.Security;
using System.Web.Security;
using Authentication.Data.DomainObjects;
using ProjectBase.Data.EntityFramework;
using UserManagement.Core.Data.DataManagement;
using UserManagement.DataManagement.Cache;
using UserManagement.Data;

namespace UserManagement.DataManagement.DataManagers
{
    public class RoleDataManager : RightsAssignableDataManager<Role>, IRoleDataManager
    {
        #region constructors

        internal RoleDataManager(UnitOfWorkFactory unitOfWorkFactory, CacheManager cache, IRightDataManager rightManager)
            : base(unitOfWorkFactory, cache, rightManager)
        {
        }

        #endregion constructors

        #region Overrides of RightsAssignableDataManager<Role>

        public override IEnumerable<Role> GetAll()
        {
            return _cache.Roles;
        }

        #endregion

        #region Implementation of IRolesDataManager

        public Role Get(string roleName)
        {
            return _cache.Roles.FirstOrDefault(r => String.Equals(r.RoleName, roleName, StringComparison.OrdinalIgnoreCase));
        }

        public Role Create(string roleName)
        {
            // Provider argument errors and provider errors become CreateException.
            // ArgumentNullException has to be caught before its base class ArgumentException.
            try
            {
                Roles.CreateRole(roleName);
            }
            catch (ArgumentNullException e)
            {
                throw new CreateException(e.Message, e);
            }
            catch (ArgumentException e)
            {
                throw new CreateException(e.Message, e);    
            }
            catch (ProviderException e)
            {
                throw new CreateException(e.Message,e);
            }

            Role role;
            // The role the provider just created is read back by name through a read-only unit of
            // work and then cached.
            using (var uow = _unitOfWorkFactory.CreateUnitOfWork(false))
            {
                role = uow.RoleRepository.Get(roleName);
            }
            _cache.Update(role);

            return role;
        }

        public void Delete(Role role)
        {
            lock (role)
            {
                if (role.Users.Count != 0) throw new DeleteException("Users are still associated to role");

                // The rights are copied before clearing. Saving the role without rights removes
                // them from storage, and the copy is then used to drop them from the cache.
                var rightsToRemove = role.Rights.ToList();
                role.Rights.Clear();

                using (var uow = _unitOfWorkFactory.CreateUnitOfWork(true))
                {
                    uow.RoleRepository.Save(role);
                    uow.Commit();
                }

                RemoveRightsFromCache(rightsToRemove);

                try
                {
                    // The provider delete comes after the rights are gone. If it throws, the role
                    // has no rights left but stays in the cache, not marked Deleted.
                    Roles.DeleteRole(role.RoleName);
                }
                catch (ProviderException e)
                {
                    throw new DeleteException(e.Message, e);
                }

                role.ChangeCacheState(EEntityCacheState.Deleted);
                _cache.Update(role);
            }
        }

        public void Save(Role role)
        {
            lock (role)
            {
                // An empty RoleId means the role was not obtained through Create.
                if (role.RoleId == Guid.Empty)
                    throw new CreateException("Create method must be called");

                // The role is cached before the save. The call after the commit adds it only if it
                // is missing, and also caches its rights.
                _cache.Update(role);

                using (var uow = _unitOfWorkFactory.CreateUnitOfWork(true))
                {
                    uow.RoleRepository.Save(role);
                    uow.Commit();
                }

                UpdateCache(role);
            }
        }

        public void Rename(Role role, string newRoleName)
        {
            lock (role)
            {
                if (role.RoleId == Guid.Empty)
                    throw new CreateException("Create method must be called");

                var newRole = Create(newRoleName);
                
                //Transfer all users from old role to new role
                var users = Roles.GetUsersInRole(role.RoleName);
                // Provider memberships are copied to the new role before the old role loses them.
                if (users.Length > 0)
                    Roles.AddUsersToRole(users, newRoleName);

                //Transfer all users and rights from old role to new role
                if (role.Users.Count > 0)
                    for (var i = 0; i < role.Users.Count; i++)
                        newRole.Users.Add(role.Users.ElementAt(i));
                // Adding a right to the new role takes it from the old one (Right.RightsAssignable),
                // so the loop walks a copy. The old role's snapshot drops the moved rights, so
                // deleting the old role below does not delete them.
                if (role.Rights.Count > 0)
                    foreach (var right in role.Rights.ToList())
                        newRole.Rights.Add(right);
                role.PreviousRights.ExceptWith(newRole.Rights);

                // Save locks newRole. The later Delete locks role again, which Monitor allows on
                // the thread that already holds that lock.
                Save(newRole);

                if (users.Length > 0)
                {
                    Roles.RemoveUsersFromRole(users, role.RoleName);
                    // Delete refuses a role that still has users, so the cached Users are emptied
                    // first.
                    role.Users.Clear();     
                }

                //Deletes a role
                Delete(role);
            }
        }

        #endregion Implementation of IRolesDataManager

    }
}
