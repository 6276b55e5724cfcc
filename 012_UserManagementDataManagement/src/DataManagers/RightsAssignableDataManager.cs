using System;
using System.Collections.Generic;
using System.Linq;
using Authentication.Data.DomainObjects;
using ProjectBase.Data.EntityFramework;
using UserManagement.Core.Data.DataManagement;
using UserManagement.DataManagement.Cache;
using UserManagement.Data;

namespace UserManagement.DataManagement.DataManagers
{
    /// <summary>
    /// Shared base for entities that hold rights; it keeps their right lists consistent when a
    /// right is deleted elsewhere.
    /// </summary>
    public abstract class RightsAssignableDataManager<T> : IRightsAssignableDataManager<T>
        where T: class, IRightsAssignable
    {
        #region Properties

        internal CacheManager _cache;
        protected UnitOfWorkFactory _unitOfWorkFactory;
        public IRightDataManager RightDataManager { get; private set; }

        #endregion Properties
        #region constructors

        public abstract IEnumerable<T> GetAll();

        public RightsAssignableDataManager(UnitOfWorkFactory unitOfWorkFactory, CacheManager cache, IRightDataManager rightManager)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _cache = cache;
            RightDataManager = rightManager;

            // Subscribing here ties every derived manager to right deletions for as long as the
            // right manager lives.
            RightDataManager.RightDeleted += RightDataManager_RightDeleted;
        }

        #endregion constructors
        private void RightDataManager_RightDeleted(object sender, ProjectBase.Utils.EventArgs<Right> e)
        {
            // Removes the deleted right from each holder; a holder that never had it is
            // unaffected. The right is gone from the database, so it also leaves the holder's last
            // saved rights: the holder's next save would delete it again (0 rows, an EF error).
            GetAll().ToList().ForEach(r => r.Rights.Remove(e.Args));
            GetAll().OfType<Role>().ToList().ForEach(r => r.PreviousRights.Remove(e.Args));
            GetAll().OfType<Group>().ToList().ForEach(g => g.PreviousRights.Remove(e.Args));
        }

        #region Utils

        /// <summary>
        /// Marks each right Deleted before updating, since Update only removes entries in that
        /// state.
        /// </summary>
        protected void RemoveRightsFromCache(IEnumerable<Right> rights)
        {
            foreach (var right in rights)
            {
                right.ChangeCacheState(EEntityCacheState.Deleted);
                _cache.Update(right);
            }
        }

        /// <summary>
        /// Puts the saved entity and its rights in the cache.
        /// </summary>
        protected void UpdateCache<TEntity>(TEntity entity) where TEntity : IEntity, IRightsAssignable
        {
            _cache.Update(entity);
            UpdateRightsFromCache(entity.Rights);
        }

        protected void UpdateRightsFromCache(IEnumerable<Right> rights)
        {
            foreach (var right in rights)
            {
                _cache.Update(right);
            }
        }

        #endregion Utils
    }
}
