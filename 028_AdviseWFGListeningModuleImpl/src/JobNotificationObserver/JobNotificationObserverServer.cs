using System;
using System.Globalization;
using System.ServiceModel;
using System.Threading;
using Advise.JobNotification;
using ProjectBase.Tools.Logging;
using ProjectBase.Utils;
using ProjectBase.WCF;
using torbetor.services.notification;

namespace Advise.JobNotificationObserver
{
    /// <summary>
    /// What the job service calls on an observer's address: one notification, as its entries.
    /// </summary>
    [ServiceContract]
    public interface IJobNotificationObserver
    {
        [OperationContract]
        void Notify(Entry[] entries);
    }

    /// <summary>
    /// Observer of the job service: a WCF service (BasicHttpBinding) at the observer address that
    /// reads each notification it receives as a job notification (JobNotified) or, when it is not
    /// one, as plain entries (UnknownNotificationReceived). A failure while reading or handling a
    /// notification is logged and raised as ExceptionUnhandled (rethrown when nobody handles it),
    /// so that an exception a handler throws fails the job service's call.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class JobNotificationObserverServer : ServerBase, IJobNotificationObserver
    {
        private readonly CultureInfo _culture;

        private JobNotificationObserverServer(Logger logger, CultureInfo culture)
            : base(logger)
        {
            _culture = culture;
        }

        public event EventHandler<EventArgs<JobInfo>> JobNotified;

        public event EventHandler<EventArgs<DictionaryInfo>> UnknownNotificationReceived;

        public event EventHandler<EventArgs<Exception>> ExceptionUnhandled;

        /// <summary>
        /// Builds the server on the first base address; notifications are read and handled in the
        /// given culture, and faults carry the exception's details when
        /// includeExceptionDetailInFaults is set.
        /// </summary>
        public static JobNotificationObserverServer CreateServer(Logger logger, CultureInfo culture, bool includeExceptionDetailInFaults, Uri[] baseAddresses)
        {
            var server = new JobNotificationObserverServer(logger, culture);
            var host = new ServiceHost(server, baseAddresses);
            host.Description.Behaviors.Find<ServiceBehaviorAttribute>().IncludeExceptionDetailInFaults = includeExceptionDetailInFaults;
            host.AddServiceEndpoint(typeof(IJobNotificationObserver), new BasicHttpBinding(), string.Empty);
            server.SetHost(host);
            return server;
        }

        public void Notify(Entry[] entries)
        {
            Thread.CurrentThread.CurrentCulture = _culture;
            try
            {
                if (Info.IsType(entries, typeof(EJobKey)))
                {
                    var info = new JobInfo(entries, Logger);
                    var handler = JobNotified;
                    if (handler != null)
                    {
                        handler(this, new EventArgs<JobInfo>(info));
                    }
                }
                else
                {
                    var info = new DictionaryInfo(entries, Logger);
                    var handler = UnknownNotificationReceived;
                    if (handler != null)
                    {
                        handler(this, new EventArgs<DictionaryInfo>(info));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                var handler = ExceptionUnhandled;
                if (handler == null)
                {
                    throw;
                }
                handler(this, new EventArgs<Exception>(ex));
            }
        }
    }
}
