using System;
using System.Collections.Generic;

namespace ProjectBase.Data.CacheExtension
{
    /// <summary>
    /// A synchronized list of T kept in <see cref="TCache"/> under <see cref="Key"/>; the loader
    /// fills it when the cache does not hold it.
    /// </summary>
    public class CacheItem<T> : ICacheItem<T>
    {
        public string Key { get; set; }

        public Func<SynchronizedCollection<T>> LoadCacheDelegate { get; set; }

        public object GetFromCache()
        {
            return TCache.Get(Key, () => LoadCacheDelegate());
        }
    }
}
