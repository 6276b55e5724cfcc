/*
 * Creates the notification server as a JobNotificationObserverServerWrapper, so callers work only
 * against the interface.
 */
using Advise.JobNotificationObserver;
using ProjectBase.Tools.Logging;

namespace Advise.WFG.ListeningModule.Impl
{
    internal class JobNotificationObserverServerFactory : IJobNotificationObserverServerFactory
    {
        public IJobNotificationObserverServer Create(Logger logger, string uri)
        {
            return new JobNotificationObserverServerWrapper(logger, uri);
        }
    }
}
