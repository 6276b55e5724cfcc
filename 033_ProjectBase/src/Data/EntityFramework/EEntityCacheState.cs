namespace ProjectBase.Data.EntityFramework
{
    /// <summary>
    /// Cache state of an <see cref="IEntity"/>: None and Changed entities are kept, Deleted ones
    /// are removed.
    /// </summary>
    public enum EEntityCacheState
    {
        None,
        Changed,
        Deleted,
        ToDelete
    }
}
