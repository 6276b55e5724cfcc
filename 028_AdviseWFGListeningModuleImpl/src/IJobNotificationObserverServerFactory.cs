using ProjectBase.Tools.Logging;

namespace Advise.WFG.ListeningModule.Impl
{
    /// <summary>
    /// Creates the observer server listening at the URI.
    /// </summary>
    internal interface IJobNotificationObserverServerFactory
    {
        IJobNotificationObserverServer Create(Logger logger, string uri);
    }
}
