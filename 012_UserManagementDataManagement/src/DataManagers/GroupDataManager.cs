using System;
using System.Collections.Generic;
using System.Configuration.Provider;
using System.Linq;
using System.Security;
using System.Transactions;
using System.Web.Security;
using Authentication.Data.DomainObjects;
using ProjectBase.Data.EntityFramework;
using UserManagement.Core.Data.DataManagement;
using UserManagement.DataManagement.Cache;
using UserManagement.Data;

namespace UserManagement.DataManagement.DataManagers
{
    public class GroupDataManager : RightsAssignableDataManager<Group>, IGroupDataManager
    {
        #region constructors

        internal GroupDataManager(UnitOfWorkFactory unitOfWorkFactory, CacheManager cache, IRightDataManager rightManager)
            : base(unitOfWorkFactory, cache, rightManager)
        {
        }

        #endregion constructors
        #region Overrides of RightsAssignableDataManager<Group>

        public override IEnumerable<Group> GetAll()
        {
            return _cache.Groups;
        }

        #endregion

        #region Implementation of IGroupDataManager

        /// <summary>
        /// Group names match case-insensitively, so "Admin" and "admin" are treated as the same
        /// group.
        /// </summary>
        public Group Get(string groupName)
        {
            return _cache.Groups.FirstOrDefault(r => String.Equals(r.GroupName, groupName, StringComparison.OrdinalIgnoreCase));
        }

        public void Save(Group group)
        {
            Group existGroup;

            lock (group)
            {
                // Saving the same instance again is allowed; only a different group with the same
                // name is rejected, also when this instance is renamed and found first.
                existGroup = _cache.Groups.FirstOrDefault(r => r != group && String.Equals(r.GroupName, group.GroupName, StringComparison.OrdinalIgnoreCase));
                if (existGroup != null)
                    throw new CreateException("Group " + group.GroupName + " already exists");

                using (var uow = _unitOfWorkFactory.CreateUnitOfWork(true))
                {
                    // The cache is updated only after Commit succeeds, so a failed save leaves the
                    // cache unchanged.
                    uow.GroupRepository.Save(group);
                    uow.Commit();
                    _cache.Update(group);
                }

                UpdateCache(group);
            }
        }

        public void Delete(Group group)
        {
            lock (group)
            {
                // A group with users cannot be deleted; its users must be removed first.
                if (group.Users.Count != 0) throw new DeleteException("Users are still associated to group");

                // The rights are copied before clearing so they can still be removed from the
                // cache after the delete.
                var rightsToRemove = group.Rights.ToList();
                group.Rights.Clear();

                using (var uow = _unitOfWorkFactory.CreateUnitOfWork(true))
                {
                    uow.GroupRepository.Delete(group);
                    uow.Commit();
                    group.ChangeCacheState(EEntityCacheState.Deleted);
                    _cache.Update(group);
                }

                RemoveRightsFromCache(rightsToRemove);
            }
        }

        public void Rename(Group group, string newGroupName)
        {
            lock (group)
            {
                // The name changes before the duplicate check in Save; when Save throws, the old
                // name and rights snapshot are put back on this cached instance.
                var oldGroupName = group.GroupName;
                var previousRights = new HashSet<Right>(group.PreviousRights);
                group.GroupName = newGroupName;
                // Rights are linked to their group by name: an empty snapshot makes Save write
                // every right again, under the new name.
                group.PreviousRights.Clear();
                try
                {
                    Save(group);
                }
                catch
                {
                    group.GroupName = oldGroupName;
                    group.PreviousRights = previousRights;
                    throw;
                }
            }
        }

        #endregion  Implementation of IGroupDataManager
    }
}
