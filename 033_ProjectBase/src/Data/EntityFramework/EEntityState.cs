namespace ProjectBase.Data.EntityFramework
{
    /// <summary>
    /// Store state of an entity: Unchanged for a row read from the database, Added for one that
    /// is not stored yet.
    /// </summary>
    public enum EEntityState
    {
        Unchanged,
        Added
    }
}
