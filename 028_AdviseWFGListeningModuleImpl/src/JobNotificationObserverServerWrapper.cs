/*
 * Adapts the concrete JobNotificationObserverServer to the IJobNotificationObserverServer
 * interface. It forwards Start, Stop and all three events straight to one inner server.
 */
using System;
using System.Globalization;
using Advise.JobNotification;
using Advise.JobNotificationObserver;
using ProjectBase.Tools.Logging;
using ProjectBase.Utils;

namespace Advise.WFG.ListeningModule.Impl
{
    internal class JobNotificationObserverServerWrapper : IJobNotificationObserverServer
    {
        private readonly JobNotificationObserverServer _observer;

        public JobNotificationObserverServerWrapper(Logger logger, string uri)
        {
            // The server listens on a single URI built from the string, so a malformed string
            // makes new Uri throw before any server is created.
            _observer = JobNotificationObserverServer.CreateServer(logger, CultureInfo.InvariantCulture, false, new[] {new Uri(uri)});
        }

        public void Start()
        {
            _observer.Start();
        }

        public void Stop()
        {
            _observer.Stop();
        }

        public event EventHandler<EventArgs<JobInfo>> JobNotified
        {
            // Handlers are attached to the inner server itself, so sender values seen by
            // subscribers come from that server, not from this wrapper.
            add { _observer.JobNotified += value; }
            remove { _observer.JobNotified -= value; }
        }

        public event EventHandler<EventArgs<DictionaryInfo>> UnknownNotificationReceived
        {
            add { _observer.UnknownNotificationReceived += value; }
            remove { _observer.UnknownNotificationReceived -= value; }
        }

        public event EventHandler<EventArgs<Exception>> ExceptionUnhandled
        {
            add { _observer.ExceptionUnhandled += value; }
            remove { _observer.ExceptionUnhandled -= value; }
        }
    }
}
