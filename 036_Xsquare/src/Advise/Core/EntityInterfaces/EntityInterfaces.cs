namespace Advise.Core.EntityInterfaces
{
    /// <summary>
    /// A stored job.
    /// </summary>
    public interface IJob
    {
        long ID { get; }

        bool HasBeenSent { get; }

        /// <summary>
        /// The object to lock on for the job and the jobs it belongs to.
        /// </summary>
        object GetRootSyncObject();
    }

    public enum EPropertyEntityType
    {
        eEntityXmlValueType
    }

    public interface IVersionable
    {
        byte[] Version { get; set; }
    }

    /// <summary>
    /// Kind of a scan folder; the serializers need a value for the default.
    /// </summary>
    public enum EScanFolderType
    {
        Default
    }
}
