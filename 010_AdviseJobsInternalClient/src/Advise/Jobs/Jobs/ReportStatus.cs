using System;

namespace Advise.Jobs.Jobs
{
    /// <summary>
    /// One page of the job service's cached jobs, with the number of jobs the filter kept.
    /// </summary>
    [Serializable]
    public class ReportStatus
    {
        public JobStatus[] Jobs;

        public int TotalCount;
    }
}
