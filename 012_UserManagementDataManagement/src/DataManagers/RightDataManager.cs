/*
 * Saves and deletes rights in a unit of work and applies each committed change to the shared
 * cache. A deletion marks the right Deleted, removes it from the cached rights list and then
 * raises RightDeleted, so subscribers can drop it from the entities that hold it. Reads come only
 * from the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Authentication.Data.DomainObjects;
using ProjectBase.Data.EntityFramework;
using ProjectBase.Utils;
using UserManagement.DataManagement.Cache;
using UserManagement.Core.Data.DataManagement;
using UserManagement.Data;

namespace UserManagement.DataManagement.DataManagers
{
    public class RightDataManager : IRightDataManager
    {
        #region Properties

        private UnitOfWorkFactory _unitOfWorkFactory;
        private CacheManager _cache;

        #region Implementing IRightDataManager

        public event EventHandler<EventArgs<Right>> RightDeleted;
        protected virtual void OnRightDeleted(EventArgs<Right> e)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot lead to invoking null.
            EventHandler<EventArgs<Right>> handler = RightDeleted;
            if (handler != null) handler(this, e);
        }

        #endregion Implementing IRightDataManager

        #endregion Properties
        #region constructors

        internal RightDataManager(UnitOfWorkFactory unitOfWorkFactory, CacheManager cache)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _cache = cache;
        }

        #endregion constructors
        #region Implementation of IRightDataManager

        public IEnumerable<Right> GetAll()
        {
            return _cache.Rights;
        }

        public void Save(Right right)
        {
            lock (right)
            {
                using (var uow = _unitOfWorkFactory.CreateUnitOfWork(true))
                {
                    uow.RightRepository.Save(right);
                    uow.Commit();
                    // The cache is updated only after Commit returns, so a failed commit leaves
                    // the cache as it was.
                    _cache.Update(right);
                }
            }
        }

        public void Delete(Right right)
        {
            lock (right)
            {
                using (var uow = _unitOfWorkFactory.CreateUnitOfWork(true))
                {
                    uow.RightRepository.Delete(right);
                    uow.Commit();
                    right.ChangeCacheState(EEntityCacheState.Deleted);
                    _cache.Update(right);
                    // Raised after the cache update, so the right is already gone from Rights when
                    // handlers run.
                    OnRightDeleted(new EventArgs<Right>(right));
                }
            }
        }

        public Right Get(IRightsAssignable entity, string objectType, string objectId = null)
        {
            // The holder is matched by reference and the strings ordinally. Leaving objectId out
            // matches only rights whose ObjectId is null.
            return _cache.Rights.FirstOrDefault(r => r.RightsAssignable == entity && r.ObjectType == objectType && r.ObjectId == objectId);
        }

        public void DeleteAllRightsForObjectType(string objectType)
        {
            // ToList fixes the set before deletion, because DeleteRights walks it twice and the
            // cached list shrinks in between.
            var rightsToRemove = GetAll().Where(r => r.ObjectType == objectType).ToList();
            DeleteRights(rightsToRemove);
        }

        void DeleteRights(IEnumerable<Right> rights)
        {
            // All deletions share one unit of work and one commit. The cache update and the event
            // follow only afterwards, for each right. An empty list raises no event.
            using (var uow = _unitOfWorkFactory.CreateUnitOfWork(true))
            {
                foreach (var right in rights)
                {
                    uow.RightRepository.Delete(right);
                }
                uow.Commit();
            }

            foreach (var right in rights)
            {
                right.ChangeCacheState(EEntityCacheState.Deleted);
                _cache.Update(right);
                OnRightDeleted(new EventArgs<Right>(right));
            }
        }

        public void DeleteAllRightsForObject(string objectType, string objectId)
        {
            var rightsToRemove = GetAll().Where(r => r.ObjectType == objectType && r.ObjectId == objectId).ToList();
            DeleteRights(rightsToRemove);
        }

        #endregion  Implementation of IRightDataManager
    }
}
