using System;
using Advise.JobNotification;
using ProjectBase.Utils;

namespace Advise.WFG.ListeningModule.Impl
{
    /// <summary>
    /// The server that receives the job service's notifications for the listener.
    /// </summary>
    internal interface IJobNotificationObserverServer
    {
        void Start();

        void Stop();

        /// <summary>
        /// A job notification arrived.
        /// </summary>
        event EventHandler<EventArgs<JobInfo>> JobNotified;

        /// <summary>
        /// A notification that is not a job notification arrived.
        /// </summary>
        event EventHandler<EventArgs<DictionaryInfo>> UnknownNotificationReceived;

        /// <summary>
        /// Reading or handling a notification failed.
        /// </summary>
        event EventHandler<EventArgs<Exception>> ExceptionUnhandled;
    }
}
