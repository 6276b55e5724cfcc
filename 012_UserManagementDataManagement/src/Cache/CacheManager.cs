/*
 * Keeps users, roles, groups and rights in a shared cache and hands out snapshot copies of them.
 * The constructor registers one cache item per entity type with its loader, then loads them all
 * while a read-only unit of work is open for the loaders. Data managers pass saved or deleted
 * entities to Update, which adds or removes them in the matching synchronized list according to
 * each entity's cache state. Dispose clears the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Caching;
using Authentication.Data.DomainObjects;
using ProjectBase.Data.CacheExtension;
using ProjectBase.Data.EntityFramework;
using UserManagement.Data;
using UserManagement.Data.Repositories;

namespace UserManagement.DataManagement.Cache
{
    public class CacheManager : IDisposable
    {
        #region Properties

        /// <summary>
        /// Holds one cache item per entity type; Get&lt;T&gt; finds an item here either by its type
        /// or by its key name.
        /// </summary>
        private readonly CacheItemList<IEntity> _cacheItemList;
        /// <summary>
        /// Only the loaders read this, and it is set only for the duration of the using block in
        /// Load.
        /// </summary>
        private UnitOfWork _uow;
        

        #region SynchronizedListGetters
        public IEnumerable<Group> Groups
        {
            get { return GetCopyOfList<Group>(); }
        }

        public IEnumerable<User> Users
        {
            get { return GetCopyOfList<User>(); }
        }

        public IEnumerable<Right> Rights
        {
            get { return GetCopyOfList<Right>(); }
        }

        public IEnumerable<Role> Roles
        {
            get { return GetCopyOfList<Role>(); }
        }

        public bool IsLoaded { get; private set; }
        #endregion SynchronizedListGetters


        #endregion Properties
        #region public methods

        public CacheManager(UnitOfWorkFactory unitOfWorkFactory)
        {
            _cacheItemList = new CacheItemList<IEntity>();

            // Loading runs inside the constructor, so a constructed instance either has all four
            // lists loaded or the constructor has thrown.
            Load(unitOfWorkFactory);
        }

        public void Update<T>(T entity) where T : IEntity
        {
            var list = Get<T>();
            Update(entity, list);
        }

        #endregion public methods
        #region private methods

        #region Loading and cache manipulation

        void Load(UnitOfWorkFactory unitOfWorkFactory)
        {
            TCache.Clear();
            // The handler rethrows loader failures, so a failed load leaves IsLoaded false and the
            // exception escapes the constructor.
            TCache.SetCacheLoaderErrorHandler(OnCacheError);

            var right = new CacheItem<Right> {
                Key = ECacheKeys.Rights.ToString(),
                LoadCacheDelegate = LoadRights
            };
            _cacheItemList.Add(right);

            var user = new CacheItem<User> {
                Key = ECacheKeys.Users.ToString(),
                LoadCacheDelegate = LoadUsers
            };
            _cacheItemList.Add(user);

            var role = new CacheItem<Role> {
                Key = ECacheKeys.Roles.ToString(),
                LoadCacheDelegate = LoadRoles
            };
            _cacheItemList.Add(role);

            var group = new CacheItem<Group> {
                Key = ECacheKeys.Group.ToString(),
                LoadCacheDelegate = LoadGroups
            };
            _cacheItemList.Add(group);

            // RethrowException is true only while LoadCache runs here.
            TCache.RethrowException = true;
            using (_uow = unitOfWorkFactory.CreateUnitOfWork(false))
            {
                // LoadRights reads the Users, Roles and Groups copies, so it reads those lists
                // from the cache while this unit of work is still open.
                _cacheItemList.LoadCache();
            }

            TCache.RethrowException = false;

            IsLoaded = true;
        }

        void UnLoad()
        {
            IsLoaded = false;

            TCache.Clear();
        }

        void OnCacheError(string cacheKey, Exception e)
        {
            throw e;
        }

        SynchronizedCollection<User> LoadUsers()
        {
            // Each list gets its own new lock object, which becomes its SyncRoot, so locking one
            // list never blocks another.
            return new SynchronizedCollection<User>(new object(), _uow.UserRepository.GetAll());
        }

        SynchronizedCollection<Role> LoadRoles()
        {
            return new SynchronizedCollection<Role>(new object(), _uow.RoleRepository.GetAll());
        }

        SynchronizedCollection<Group> LoadGroups()
        {
            return new SynchronizedCollection<Group>(new object(), _uow.GroupRepository.GetAll());
        }

        SynchronizedCollection<Right> LoadRights()
        {
            return new SynchronizedCollection<Right>(new object(), _uow.RightRepository.GetAll(Users.ToArray(), Roles.ToArray(), Groups.ToArray()));
        }


        #endregion Loading and cache manipulation

        /// <summary>
        /// Changed and None add the entity once and reset its state to None. Deleted removes it.
        /// Any other state leaves the list unchanged. A Changed entity that is already in the list
        /// is not added again and keeps its state.
        /// </summary>
        void Update<T>(IEntity entity, SynchronizedCollection<T> list) where T : IEntity
        {
            if (entity.CacheState == EEntityCacheState.Changed || entity.CacheState == EEntityCacheState.None)
            {
                // The check and the add are made under the list's lock, so the entity is added once.
                lock (list.SyncRoot)
                {
                    if (!list.Contains((T) entity))
                    {
                        list.Add((T) entity);

                        entity.ChangeCacheState(EEntityCacheState.None);
                    }
                }
            }
            else if (entity.CacheState == EEntityCacheState.Deleted)
            {
                list.Remove((T) entity);
            }
        }

        #region CachIntern

        IEnumerable<T> GetCopyOfList<T>() where T : IEntity
        {
            return GetCopyOfList<T>(null);
        }

        /// <summary>
        /// The copy is taken under the list's lock, so callers enumerate a list that concurrent
        /// Update calls cannot change; the items are still the cached instances themselves.
        /// </summary>
        IEnumerable<T> GetCopyOfList<T>(ECacheKeys? key) where T : IEntity
        {
            var synchronizedCollection = Get<T>(key);
            lock (synchronizedCollection.SyncRoot)
            {
                return synchronizedCollection.ToList();
            }
        }

        SynchronizedCollection<T> Get<T>() where T : IEntity
        {
            return Get<T>(null);
        }

        SynchronizedCollection<T> Get<T>(ECacheKeys? key) where T : IEntity
        {
            CacheItemList<IEntity> itemList = _cacheItemList.ToList();

            // A null key finds the item by the type T. Otherwise the key's name is used; for
            // example, ECacheKeys.Roles gives "Roles".
            ICacheItem<T> item = (key == null) ? itemList.Get<T>() : itemList.Get<T>(key.Value.ToString());
            return item.GetFromCache() as SynchronizedCollection<T>;
        }

        #endregion CachIntern

        #endregion private methods

        public void Dispose()
        {
            UnLoad();
        }
    }
}
