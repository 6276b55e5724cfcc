using System;
using System.Runtime.Serialization;

namespace Advise.Jobs.Jobs
{
    /// <summary>
    /// State of a job as the job service reports it.
    /// </summary>
    [Serializable]
    [KnownType(typeof(TransferStatus))]
    public class JobStatus
    {
        public long ID;

        public JobState JobState;

        /// <summary>
        /// Null while the job has no status.
        /// </summary>
        public StatusType Status;

        public Property[] Properties;
    }

    [Serializable]
    public class TransferStatus : JobStatus
    {
        public DestinationStatus[] Dests;
    }

    [Serializable]
    public class DestinationStatus
    {
        public string DestinationPath;

        public StatusType Status;
    }

    [Serializable]
    public class JobState
    {
        public string Value;
    }
}
