using System;

namespace Advise.Workflow.Common
{
    /// <summary>
    /// State of a job while a workflow processes it.
    /// </summary>
    [Serializable]
    public class CurrentJobInfo
    {
        /// <summary>
        /// Gets or sets the job status code.
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the job succeeded.
        /// </summary>
        public bool Succeeded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the job was cancelled.
        /// </summary>
        public bool Cancelled { get; set; }
    }
}
