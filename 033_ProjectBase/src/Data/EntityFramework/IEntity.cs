namespace ProjectBase.Data.EntityFramework
{
    /// <summary>
    /// An entity that is kept in a cache; its cache state tells the cache whether to keep it or
    /// drop it on the next update.
    /// </summary>
    public interface IEntity
    {
        EEntityCacheState CacheState { get; }

        void ChangeCacheState(EEntityCacheState state);
    }
}
