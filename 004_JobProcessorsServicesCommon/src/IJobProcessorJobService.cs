using Advise.Core.EntityInterfaces.JobProcessors;
using Advise.Core.XmlInterfaces;

namespace JobProcessors.Services.Common
{
    
    /// <summary>
    /// T is contravariant, so a service for a base processor type can serve derived ones.
    /// </summary>
    public interface IJobProcessorJobService<in T> where T : IJobProcessor
    {
        /// <summary>
        /// Sends a job to a JobProcessor
        /// </summary>
        /// <param name="job">the job</param>
        /// <param name="processor">the processor with job processor service endpoint</param>
        void SendJob(IRoutableJob job, T processor);
    }
}
