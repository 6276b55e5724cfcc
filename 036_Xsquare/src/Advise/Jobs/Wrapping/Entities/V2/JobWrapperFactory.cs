/*
 * Picks the wrapper for a V2 job by testing its runtime type in order: cancel, update and
 * file-transfer jobs get their own wrapper classes, and any other job gets the base JobWrapper.
 * The stored job entity is set after the type tests, so every branch returns a wrapper that
 * carries it.
 */
using Advise.Core.EntityInterfaces;
using Advise.Jobs.Jobs;
using Advise.Jobs.Transfer;
using Advise.Jobs.Wrapping.Entities.V2.FileTransfer;
using Advise.Jobs.Wrapping.V2;

namespace Advise.Jobs.Wrapping.Entities.V2
{
    public interface IJobWrapperFactory
    {
        JobWrapper Create(Job job, IJob jobEntity);
    }

    /// <summary>
    /// Wraps a V2 job in the wrapper of its kind.
    /// </summary>
    public class JobWrapperFactory : IJobWrapperFactory
    {
        /// <param name="jobEntity">The stored job the wrapper belongs to, or null.</param>
        public JobWrapper Create(Job job, IJob jobEntity)
        {
            JobWrapper wrapper;
            if (job is CancelJob)
            {
                wrapper = new CancelWrapper((CancelJob)job);
            }
            else if (job is UpdateJob)
            {
                wrapper = new UpdateWrapper((UpdateJob)job);
            }
            else if (job is TransferFileJob)
            {
                wrapper = new FileTransferWrapper((TransferFileJob)job);
            }
            else
            {
                // TransferJob, every other Job kind and a null job all reach this branch, because
                // the 'is' tests above are false for null.
                wrapper = new JobWrapper(job);
            }
            wrapper.JobEntity = jobEntity;
            return wrapper;
        }
    }
}
