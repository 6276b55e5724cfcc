/*
 * Sends a job to one processor kind T in two steps: an argument check, then the type-specific send
 * that subclasses implement. JobProcessorUnreachableException names a processor and its job and
 * configuration endpoints.
 */
using System;
using Advise.Core.EntityInterfaces.JobProcessors;
using Advise.Core.XmlInterfaces;
using ProjectBase.Tools.Logging;

namespace Advise.Core.Orchestration.Send
{
    /// <summary>
    /// Sends jobs to job processors of one kind: the arguments are checked, then the job is sent.
    /// </summary>
    public abstract class GenericJobSender<T> where T : IJobProcessor
    {
        protected GenericJobSender(CompositeLogger logger)
        {
            Logger = logger;
        }

        protected CompositeLogger Logger { get; private set; }

        public void Send(IRoutableJob job, T processor)
        {
            // The check always runs first; an override that throws stops the job before SendJob is
            // reached.
            ValidateArguments(job, processor);
            SendJob(job, processor);
        }

        /// <summary>
        /// No check by default: subclasses override it to reject a job or processor before sending.
        /// </summary>
        protected virtual void ValidateArguments(IRoutableJob job, T processor)
        {
        }

        protected abstract void SendJob(IRoutableJob job, T processor);
    }

    public class JobProcessorUnreachableException : Exception
    {
        /// <summary>
        /// A null processor throws NullReferenceException while the message is formatted.
        /// </summary>
        public JobProcessorUnreachableException(IJobProcessor processor)
            : base(string.Format("Job processor '{0}' is not reachable (job endpoint '{1}', configuration endpoint '{2}')", processor.Name, processor.JobEndpoint, processor.ConfigEndpoint))
        {
        }
    }
}
