/*
 * Registers workflow callbacks that each wait for one job to reach one state, and fires them when
 * a matching job notification arrives. Initialize reads four configuration values, registers an
 * observer with the job service through a ConnectionTester, and starts a notification server whose
 * JobNotified event drives RaiseCallbacks. RegisterEvent stores each callback keyed by itself in a
 * concurrent dictionary, then fetches the job's current status and tries the callbacks once in the
 * background, so a state already reached still fires. A callback that returns true is marked done
 * and removed. Dispose cancels the shared token, removes the observer registrations and stops the
 * server.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Advise.JobNotification;
using Advise.JobNotificationObserver;
using Advise.Jobs;
using Advise.Jobs.InternalClient;
using Advise.Jobs.Jobs;
using Advise.WFG.Plugin.Common;
using Gateway.Listening.AddInViews;
using Gateway.Plugin.Common.AddInViews;
using ProjectBase.Configuration;
using ProjectBase.Tools.Logging;
using ProjectBase.Tools.Logging.BitFactory;
using ProjectBase.WCF.Client;
using JobState = Advise.Jobs.Jobs.JobState;
using Enum = System.Enum;


namespace Advise.WFG.ListeningModule.Impl
{
    internal class Listener : IListenerView
    {
        public const string ObserverServiceUriKey = "ObserverServiceUri";
        public const string XsquareServiceUriKey = "XsquareServiceUri";
        public const string UsernameKey = "XsquareUsername";
        public const string PasswordKey = "XsquarePassword";

        private readonly IJobNotificationObserverServerFactory _observerFactory;
        private readonly IAdviseJobServiceFactory _advIseJobServiceFactory;
        private ILoggerFactoryView _loggerFactory;
        /// <summary>
        /// Each callback is both key and value, so lookups and duplicate checks depend on
        /// ListenerCallback's own equality.
        /// </summary>
        private readonly ConcurrentDictionary<ListenerCallback, ListenerCallback> _listenerCallbacks;
        private IJobNotificationObserverServer _observer;
        private bool _isDisposed;
        private string _observerServiceUri;
        private string _xsquareServiceUri;
        private string _username;
        private string _password;
        /// <summary>
        /// Authentication token reused across service calls; GetAdvIseJobService reads it and
        /// stores whatever token the factory returns.
        /// </summary>
        private string _token;
        private LoggerAdapter _logger;
        private ConnectionTester _connectionTester;
        /// <summary>
        /// Shared by the observer registration wait, the callback tasks and the retry loop, so
        /// cancelling it in Dispose stops all of them.
        /// </summary>
        private CancellationTokenSource _cts;

        /// <summary>
        /// Delay between attempts in TryRaiseCallback while some matching callback keeps returning
        /// false.
        /// </summary>
        internal static readonly TimeSpan RetryTimeout = TimeSpan.FromSeconds(2);
        /// <summary>
        /// Space-separated list of every EState name, filled during Initialize and used only in the
        /// RegisterEvent parse error.
        /// </summary>
        private string _jobStateValues = string.Empty;

        public Listener(IJobNotificationObserverServerFactory observerFactory, IAdviseJobServiceFactory advIseJobServiceFactory)
        {
            _observerFactory = observerFactory;
            _advIseJobServiceFactory = advIseJobServiceFactory;
            _listenerCallbacks = new ConcurrentDictionary<ListenerCallback, ListenerCallback>();
            _cts = new CancellationTokenSource();
        }

        public void Initialize(ILoggerFactoryView loggerFactory, IDictionaryView configuration)
        {
            // _loggerFactory is set before any parameter check, so a second call throws even if
            // the first one failed later on a missing parameter.
            if (_loggerFactory != null)
            {
                throw new InvalidOperationException("Initialize should not be called more than once");
            }

            _loggerFactory = loggerFactory;
            _logger = new LoggerAdapter(_loggerFactory.GetLogger("Listener"));

            var logger = new BitFactoryLoggerAdapter(_logger);
            // Every configuration key below is required; the first missing one aborts
            // initialization with an ArgumentException.
            var parameters = new GenericConfiguration("", new ViewToDictionaryAdapter(configuration));

            if (!parameters.TryGetParameter(ObserverServiceUriKey, out _observerServiceUri))
            {
                throw new ArgumentException("ObserverServiceUri parameter not provided");
            }

            if (!parameters.TryGetParameter(XsquareServiceUriKey, out _xsquareServiceUri))
            {
                throw new ArgumentException("XsquareServiceUri parameter not provided");
            }

            if (!parameters.TryGetParameter(UsernameKey, out _username))
            {
                throw new ArgumentException("XsquareUsername parameter not provided");
            }

            if (!parameters.TryGetParameter(PasswordKey, out _password))
            {
                throw new ArgumentException("XsquarePassword parameter not provided");
            }

            //try to remove first to allow reinstantiation on same machine and to prevent from failing due to the 
            // observer timeout wich is set to a day by default
            AddObserver(_cts.Token);

            _observer = _observerFactory.Create(logger, _observerServiceUri);
            _observer.JobNotified += _observer_JobNotified;
            _observer.UnknownNotificationReceived += _observer_UnknownNotificationReceived;
            _observer.ExceptionUnhandled += _observer_ExceptionUnhandled;
            _observer.Start();

            // For example, an enum with members A and B gives "A B ", including the trailing
            // space.
            Enum.GetValues(typeof (EState)).Cast<EState>().ToList().ForEach(v => _jobStateValues += v + " ");

            // Set last, so Dispose removes the observer and stops the server only when every step
            // above succeeded.
            IsInitialized = true;
        }

        private void _observer_UnknownNotificationReceived(object sender, ProjectBase.Utils.EventArgs<DictionaryInfo> e)
        {
            _logger.LogWarn(e.Args.ToString());
        }

        private IDisposableAdvISEJobService GetAdvIseJobService()
        {
            // The current token goes in and the possibly refreshed token comes back through the
            // out parameter into the same field, so later calls reuse it.
            return _advIseJobServiceFactory.CreateClientAndAuthenticateIfNeeded(_xsquareServiceUri, _token, _username, _password,
                out _token);
        }

        private void AddObserver(CancellationToken cancellationToken)
        {
            // The first delegate does the work and the second handles exceptions it does not
            // translate; both run under the ConnectionTester, which is kept in a field so Dispose
            // can dispose it.
            _connectionTester = new ConnectionTester(
                () =>
                {
                    try
                    {
                        // Checked before any service call, so a cancelled Dispose stops the work
                        // before it contacts the service.
                        cancellationToken.ThrowIfCancellationRequested();

                        using (var advIseJobService = GetAdvIseJobService())
                        {
                            // The removal uses an empty key and all ten generated keys are added,
                            // each with a lifetime of 86400 seconds from TimeSpan.FromDays(1).
                            advIseJobService.RemoveObserver(_observerServiceUri, string.Empty);
                        }

                        GenerateObserverKey(key =>
                        {
                            using (var advIseJobService = GetAdvIseJobService())
                            {
                                advIseJobService.AddObserver(_observerServiceUri, key, 0, (int) TimeSpan.FromDays(1).TotalSeconds);
                            }
                        });
                    }
                    catch (EndpointNotFoundException ex)
                    {
                        var error =
                            string.Format(CultureInfo.InvariantCulture,
                                "Cannot add a new observer in Xsquare because we got an EndpointNotFoundException: '{0}'",
                                ex.Message);
                        _logger.LogError(error);
                        throw new ConnectionTesterTryAgainException(error);
                    }
                    catch (TimeoutException ex)
                    {
                        var error =
                            string.Format(CultureInfo.InvariantCulture,
                                "Cannot add a new observer in Xsquare because we got a TimeoutException: '{0}'",
                                ex.Message);
                        _logger.LogError(error);
                        throw new ConnectionTesterTryAgainException(error);
                    }
                    catch (FaultException<Jobs.Interfaces.ObserverFault> ex)
                    {
                        var error =
                            string.Format(CultureInfo.InvariantCulture,
                                "Cannot add a new observer in Xsquare because we got an ObserverFault: '{0}'",
                                ex.Detail.Message);
                        _logger.LogError(error);
                        throw new ConnectionTesterTryAgainException(error);
                    }
                },
                exception =>
                {
                    // Cancellation is logged at info level and every other exception at error
                    // level; both are rethrown.
                    if (exception is OperationCanceledException)
                    {
                        _logger.LogInfo("Adding the observer has been canceled.");
                    }
                    else
                    {
                        var error =
                            string.Format(CultureInfo.InvariantCulture,
                                "Got an unexpected exception while trying to add an new observer in Xsquare: message: '{0}', type: '{1}'",
                                exception.Message, exception.GetType());
                        _logger.LogError(error);
                    }

                    throw exception;
                });

            _connectionTester.Wait(cancellationToken);
        }

        private void TryRemoveObserver()
        {
            // Mirrors the registration in AddObserver: first the empty key, then each generated
            // key. A failure on any call skips the rest.
            try
            {
                using (var advIseJobService = GetAdvIseJobService())
                {
                    advIseJobService.RemoveObserver(_observerServiceUri, string.Empty);
                }

                GenerateObserverKey(key =>
                {
                    using (var advIseJobService = GetAdvIseJobService())
                    {
                        advIseJobService.RemoveObserver(_observerServiceUri, key);
                    }
                });
            }
            catch (Exception ex)
            {
                //Unable to remove observer, it will expire depending on configured timeoutOnErrorInSec configuration
                if (_logger != null)
                {
                    _logger.LogErrorFormat(
                        "Observer couldn't be removed. It will stay until expiration (timeoutOnErrorInSec) {0}", ex.Message);
                }
            }
        }

        /// <summary>
        /// Handle the job notified event raised by the notification observer add-in.
        /// </summary>
        private void _observer_JobNotified(object sender, ProjectBase.Utils.EventArgs<JobInfo> e)
        {
            // Notifications that arrive after Dispose are ignored instead of reaching callbacks
            // that have already been released.
            if (_isDisposed)
            {
                return;
            }

            // A false result means at least one matching callback failed; the CallbackException
            // then propagates to whatever raised the event.
            if( ! RaiseCallbacks(e.Args))
            {
                throw new CallbackException();
            }
        }

        private void _observer_ExceptionUnhandled(object sender, ProjectBase.Utils.EventArgs<Exception> e)
        {            
            // Rethrows the server's unhandled exception on the thread that raised this event.
            throw e.Args;
        }

        private bool RaiseCallbacks(JobInfo info)
        {
            try
            {
                // A callback is triggered when any of its predicates accepts the info. When none
                // match, the task array is empty and All returns true.
                var triggeredCallBacks =
                    _listenerCallbacks.Where(l => l.Value.Predicates.Any(p => p(info))).ToList();

                var tasks = triggeredCallBacks.Select(c => Callback(c.Value, info)).ToArray();

                // Tasks are awaited one by one with the shared token, so cancellation raises
                // OperationCanceledException, which is logged and rethrown.
                WaitAll(tasks, _cts.Token);

                // True only if every triggered callback returned true. Already done or busy
                // callbacks count as true.
                return tasks.All(t => t.Result);
            }
            catch (OperationCanceledException)
            {
                _logger.LogWarn("RaiseCallback operation has been cancelled.");
                throw;
            }
            catch (Exception ex)
            {
                _logger.LogErrorFormat("Unexpected error occured in _observer_JobNotified : {0}", ex);
                throw;
            }
        }

        private static void WaitAll(IEnumerable<Task<bool>> tasks, CancellationToken cancellationToken)
        {
            foreach (var task in tasks)
            {
                task.Wait(cancellationToken);
            }
        }

        private Task<bool> Callback(ListenerCallback callback, JobInfo info)
        {
            // The lock keeps the check and the setting of InTreament together, so only one
            // invocation of a callback runs at a time.
            lock (callback)
            {
                if (callback.InTreament)
                {
                    return Task.FromResult(true);
                }

                if (callback.Done)
                {
                    return Task.FromResult(true);
                }

                callback.InTreament = true;
            }

            _logger.LogDebugFormat("Start trigger callback for job id {0}...", info.AdviseJobId);
            _logger.LogDebugFormat("Infos: {0}", info);

            // Builds the data handed to the workflow. For example, two targets where only target 0
            // has an updated, non-null status give TargetsCount "2", Destination0,
            // DestinationStatus0 and Destination1, plus Status and PreviousState when those are
            // present.
            var dict = new Dictionary<string, string>();
            if (info.StatusCode != null)
            {
                dict.Add("Status", info.StatusCode.ToString());
            }

            if (info.PreviousState != null)
            {
                dict.Add("PreviousState", info.PreviousState.ToString());
            }

            if (info.Targets != null)
            {
                dict.Add("TargetsCount", info.Targets.Count.ToString(CultureInfo.InvariantCulture));
                int i = 0;
                foreach (var target in info.Targets)
                {
                    dict.Add("Destination" + i, target.Destination.Value);
                    // A destination status is only added when its value was updated and is not
                    // null.
                    if (target.StatusCode.ValueUpdated)
                    {
                        if (target.StatusCode.Value != null)
                        {
                            dict.Add("DestinationStatus" + i, target.StatusCode.Value.Value.ToString(CultureInfo.InvariantCulture));
                        }
                    }

                    i++;
                }
            }

            // Runs on a task tied to the shared token, so cancellation before the task starts
            // cancels it instead of invoking the event.
            return Task<bool>.Factory.StartNew(() =>
            {
                var result = false;
                try
                {
                    // An exception thrown by the event is logged and leaves result false, so the
                    // callback stays registered and can be tried again.
                    result = callback.Event.Invoke(new DictionaryToViewAdapter(new ProjectBase.Configuration.Dictionary(dict)), 30000);
                }
                catch (Exception ex)
                {
                    _logger.LogErrorFormat("Got an exception while invoking the callback for job id '{0}': {1}.", info.AdviseJobId, ex);
                }

                // InTreament is always cleared, but Done is set only on success, so a later
                // notification can invoke a callback that failed.
                lock (callback)
                {
                    if (result)
                    {
                        callback.Done = true;
                    }

                    callback.InTreament = false;
                }

                if (result)
                {
                    // A successful callback is taken out of the dictionary and disposed, so it
                    // never fires twice.
                    RemoveCallback(callback);
                }


                _logger.LogDebugFormat("End trigger callback for job id {0} [result:{1}]", info.AdviseJobId, result);
                return result;
            }, _cts.Token);
        }


        /// <summary>
        /// Formats an event's criteria for log messages, for example Criteria [[JobId =
        /// '42'][JobState = 'X']].
        /// </summary>
        private static string EventToString(IEventView eventView)
        {
            var s = new System.Text.StringBuilder();
            s.Append("Criteria [");
            foreach (var key in eventView.Criteria.Keys)
            {
                string value = null;
                eventView.Criteria.TryGetValue(key, out value);
                s.AppendFormat("[{0} = '{1}']", key, value);
            }

            s.Append("]");
            return s.ToString();
        }

        private void RemoveCallback(ListenerCallback callback)
        {
            ListenerCallback unused;
            // TryRemove returning false only changes the log text; the callback is disposed either
            // way.
            var res = _listenerCallbacks.TryRemove(callback, out unused);
            if (_logger.IsDebugEnabled)
            {
                _logger.LogDebugFormat("Callback {0}: instance key: {1}, event: {2}",
                    res ? "removed" : " could NOT be removed", callback.WorkflowInstanceKey, EventToString(callback.Event));
            }

            callback.Dispose();
        }



        public bool IsInitialized { get; private set; }

        public void RegisterEvent(string workflowInstanceKey, IEventView evt)
        {
            if (!IsInitialized)
            {
                throw new InvalidOperationException("Listener has not been initialized");
            }

            if (workflowInstanceKey == null)
            {
                throw new ArgumentNullException("workflowInstanceKey");
            }

            if (evt == null)
            {
                throw new ArgumentNullException("evt");
            }

            if (evt.Criteria == null)
            {
                throw new ArgumentException("evt.Criteria");
            }

            // Criteria must hold JobId as text that parses as a long and JobState as an EState
            // name; anything else throws before the callback is stored.
            var parameters = new GenericConfiguration("", new ViewToDictionaryAdapter(evt.Criteria));

            // parse criteria
            long jobId;
            EState jobState;
            string value;
            if (!parameters.TryGetParameter("JobId", out value))
            {
                throw new ArgumentException("JobId key not provided");
            }

            if (!long.TryParse(value, out jobId))
            {
                throw new InvalidCastException("Cannot cast JobId into long");
            }

            if (!parameters.TryGetParameter("JobState", out value))
            {
                throw new ArgumentException("JobState key not provided");
            }

            // The error message lists every accepted name from _jobStateValues.
            if (!Enum.TryParse(value, out jobState))
            {
                throw new InvalidCastException("Cannot cast JobState into EState. Possible values = " + _jobStateValues);
            }

            var callback = new ListenerCallback
            {
                WorkflowInstanceKey = workflowInstanceKey,
                Event = evt,
                Predicates = new[]
                {
                    new Predicate<JobInfo>(
                        info => info.AdviseJobId.Value != null && info.AdviseJobId.Value.Value == jobId && info.State.Value == jobState)
                }
            };

            // A duplicate registration only logs a warning. The job lookup and the initial raise
            // below still run.
            if (!_listenerCallbacks.TryAdd(callback, callback))
            {
                _logger.LogWarnFormat(
                    "listener Callback already registered for instance key: {0} and event {1}",
                    workflowInstanceKey,
                    EventToString(evt));
            }
            else if (_logger.IsDebugEnabled)
            {
                _logger.LogDebugFormat(
                    "listener callback has been registered for instance key: {0} and event:{1}",
                    workflowInstanceKey,
                    EventToString(evt));
            }
           

            JobStatus job;
            try
            {
                using (var advIseJobService = GetAdvIseJobService())
                {
                    job = advIseJobService.GetJobById(jobId);
                }
            }
            catch (FaultException<Jobs.StatusType> e)
            {
                _logger.LogWarnFormat(
                    "Could not register event for instance key: {0} and event {1}: Got a fault when contacting xsquare to authenticate " +
                    "or GetJobById reported a fault: message: '{2}', reason: '{3}', code: '{4}'. Check authentication and xsquare service logs.",
                    workflowInstanceKey, EventToString(evt), e.Message, e.Reason, e.Code);
                throw new FaultException(e.Reason, e.Code);
            }

            if (job == null)
            {
                throw new InvalidCriteriaException("Job does not exist");
            }

            // Runs in the background so registration returns at once. If the job is already in the
            // requested state, the new callback fires without waiting for a notification.
            Task.Factory.StartNew(() => TryRaiseCallback(job));
        }

        private bool TryRaiseCallback(JobStatus job)
        {
            try
            {
                var infos = JobInfoFactory.Create(job, new BitFactoryLoggerAdapter(_logger));

                // Retries every RetryTimeout until all matching callbacks succeed; cancellation
                // throws after the wait. If nothing matches, the first attempt returns true.
                while (!RaiseCallbacks(infos))
                {
                    _cts.Token.WaitHandle.WaitOne(RetryTimeout);
                    _cts.Token.ThrowIfCancellationRequested();
                } 

                return true;
            }
            catch (Exception ex)
            {
                _logger.LogWarnFormat("Got an exception while trying to raise callback for job {0}: {1}", job.ID, ex.Message);
                // Failed to raise callback, callback wasn't (or cannot) be fired 
                return false;
            }
        }

        public void UnRegisterEvent(string workflowInstanceKey, IEventView evt)
        {
            // The probe carries only the instance key and event; every stored callback that
            // compares Equal to it is removed and disposed.
            var cb = new ListenerCallback {WorkflowInstanceKey = workflowInstanceKey, Event = evt};
            var callbacks =
                _listenerCallbacks.Where(l => l.Value.Equals(cb)).ToList();

            callbacks.ForEach(l => RemoveCallback(l.Key));
        }

        public void Dispose()
        {
            if (_logger != null)
            {
                _logger.LogDebug("Disposing the listener add-in...");
            }

            if (_isDisposed)
            {
                if (_logger != null)
                {
                    _logger.LogDebug("The listener add-in is already disposed. Doing nothing.");
                }

                return;
            }

            // Cancelling first releases any thread waiting in AddObserver, WaitAll or the retry
            // loop before the resources they use are torn down.
            if (_cts != null)
            {
                _cts.Cancel();
            }

            if (_connectionTester != null)
            {
                _connectionTester.Dispose();
                _connectionTester = null;
            }

            // Observer can be disposed only if initialization has properly been done
            if (IsInitialized)
            {
                // Registrations are removed before the server stops, so the service stops sending
                // to it. Failures here are only logged.
                TryRemoveObserver();
                if (_observer != null)
                {
                    _observer.Stop();
                    _observer = null;
                }
            }

            // Set only at the end, so notifications that arrive while disposing can still reach
            // callbacks.
            _isDisposed = true;
            if (_logger != null)
            {
                _logger.LogDebug("The listener add-in has been disposed.");
            }
        }

        public string Description
        {
            get { return "Listen to Xsquare notifications"; }
        }

        public string Name
        {
            get { return "XsquareListener"; }
        }

        private static void GenerateObserverKey(Action<string> operation)
        {
            // Produces ten keys from one pattern that differ only in the trailing digit, 0 through
            // 9. AddObserver and TryRemoveObserver use the same keys.
            for (var i = 0; i < 10; i++)
            {
                operation(string.Format(@"/([^\?]*)-WF([^\?]*){0}$/", i));
            }
        }
    }
}
