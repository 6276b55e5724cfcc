using System;
using Advise.Core.EntityInterfaces.JobProcessors;

namespace JobProcessors.Services.Common
{
    /// <summary>
    /// Operations a configuration client runs against a processor, one channel call each.
    /// </summary>
    public interface IJobProcessorConfigurationService
    {
        void SendConfiguration(IJobProcessor processor, Uri notificationCenterUri);
        void Release(IJobProcessor processor);
        bool IsAlive(IJobProcessor processor);
        /// <summary>
        /// Gets the session id of the processor.
        /// </summary>
        /// <param name="processor">The processor.</param>
        /// <returns>The processor's session id.</returns>
        string GetProcessorSession(IJobProcessor processor);
    }
}
