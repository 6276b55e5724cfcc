namespace ProjectBase.Data.CacheExtension
{
    /// <summary>
    /// A cached value under a key, loaded on first use.
    /// </summary>
    public interface ICacheItem<out T>
    {
        string Key { get; }

        object GetFromCache();
    }
}
