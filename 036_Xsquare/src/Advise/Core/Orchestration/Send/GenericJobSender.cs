using System;
using Advise.Core.EntityInterfaces.JobProcessors;
using Advise.Core.XmlInterfaces;
using ProjectBase.Tools.Logging;

namespace Advise.Core.Orchestration.Send
{
    /// <summary>
    /// Base of the senders that hand a job to a job processor of type T.
    /// </summary>
    /// <typeparam name="T">The processor type.</typeparam>
    public abstract class GenericJobSender<T> where T : IJobProcessor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericJobSender{T}"/> class.
        /// </summary>
        /// <param name="logger">The logger of the sender.</param>
        protected GenericJobSender(CompositeLogger logger)
        {
            Logger = logger;
        }

        protected CompositeLogger Logger { get; private set; }

        /// <summary>
        /// Checks the arguments, then sends the job to the processor.
        /// </summary>
        /// <param name="job">The job.</param>
        /// <param name="processor">The processor.</param>
        public void Send(IRoutableJob job, T processor)
        {
            ValidateArguments(job, processor);
            Logger.LogDebug(string.Format("Sending job to processor {0}.", processor.Name));
            SendJob(job, processor);
        }

        protected virtual void ValidateArguments(IRoutableJob job, T processor)
        {
        }

        protected abstract void SendJob(IRoutableJob job, T processor);
    }

    /// <summary>
    /// The processor could not be reached at its endpoint.
    /// </summary>
    public class JobProcessorUnreachableException : Exception
    {
        public JobProcessorUnreachableException(IJobProcessor processor)
            : base(string.Format("The job processor {0} (ID: {1}) is unreachable.", processor.Name, processor.ID))
        {
            Processor = processor;
        }

        public IJobProcessor Processor { get; private set; }
    }
}
