using System.Collections.Generic;
using System.Linq;

namespace ProjectBase.Data.CacheExtension
{
    /// <summary>
    /// The cache items of one cache, found by their item type and optionally by key.
    /// </summary>
    public class CacheItemList<T>
    {
        protected List<ICacheItem<T>> list;

        public CacheItemList()
            : this(new List<ICacheItem<T>>())
        {
        }

        public CacheItemList(List<ICacheItem<T>> list)
        {
            this.list = list;
        }

        public void Add(ICacheItem<T> item)
        {
            lock (list)
            {
                list.Add(item);
            }
        }

        /// <summary>
        /// Loads every item that the cache does not hold yet, in the order they were added.
        /// </summary>
        public void LoadCache()
        {
            foreach (var item in ToList().list)
            {
                item.GetFromCache();
            }
        }

        public CacheItemList<T> ToList()
        {
            lock (list)
            {
                return new CacheItemList<T>(list.ToList());
            }
        }

        public ICacheItem<TItem> Get<TItem>()
        {
            return list.OfType<ICacheItem<TItem>>().FirstOrDefault();
        }

        public ICacheItem<TItem> Get<TItem>(string key)
        {
            return list.OfType<ICacheItem<TItem>>().FirstOrDefault(item => item.Key == key);
        }
    }
}
