/*
 * Turns a flat job-status dictionary from the gateway into one job-monitoring notification and
 * sends it through an INotificationCenterSender. Initialize must run once before Report, since it
 * supplies the logger and is what IsInitialized checks. Report copies each known job value, then
 * each target's values for as many targets as TargetsCount gives, into a LogicEntry under renamed
 * keys. It uses the job Id as the notification key and blocks until a background send finishes.
 * Dispose cancels the shared token, which releases waiting Report calls and makes later calls
 * throw.
 */
using System;
using System.Text;
using Advise.JobNotification;
using Gateway.Plugin.Common.AddInViews;
using Gateway.Reporting.AddInViews;
using ProjectBase.Notification;
using Advise.WFG.Plugin.Common;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using ProjectBase.Configuration;

namespace Advise.WFG.Plugin.Reporting
{
    // ReSharper disable InconsistentNaming
    public enum EJobInfoKeys
    {
        /// <summary>
        /// Each member name is used through ToString as a lookup key in the incoming info
        /// dictionary, so renaming a member changes which key is read.
        /// </summary>
        Id,
        State,
        Status,
        StatusExtraInfo,
        Completion,
        CurrentStep,
        TotalStep,
        TargetsCount,
        StartDateTime,
        EndDateTime
    }

    /// <summary>
    /// Member names, suffixed with a zero-based target index, are the lookup keys; renaming one
    /// changes the key read for every target.
    /// </summary>
    public enum EJobTargetInfoKeys
    {
        State,
        Status,
        StatusExtraInfo,
        Completion,
        Destination
    }

    // ReSharper restore InconsistentNaming

    internal class Reporter : IReporterView, IDisposable
    {
        #region consts
        /// <summary>
        /// Also given to the AddIn attribute on ReporterWrapper and returned by Name.
        /// </summary>
        public const string PluginName = "Advise.WFG.Plugin.Reporting.Reporter";
        public const string NotificationName = "XTA_Jobs_Monitoring";

        #endregion

        #region Fields

        private bool _disposed;
        private readonly INotificationCenterSender _notificationCenterSender;

        private ILoggerFactoryView _loggerFactory;
        private ILoggerView _logger;

        /// <summary>
        /// Shared by every send task and wait in Report and cancelled by Dispose; it is never
        /// replaced, so a disposed reporter cannot resume sending.
        /// </summary>
        private readonly CancellationTokenSource _cts; 
        #endregion
        
        #region Ctor

        public Reporter(INotificationCenterSender notificationCenterSender)
        {
            _notificationCenterSender = notificationCenterSender;
            _cts = new CancellationTokenSource();
        }
        #endregion

        #region IReporter Implementation
        public string Name
        {
            get { return PluginName; }
        }
        public string Description
        {
            get { return "Report using notification center and Xsquare keys"; }
        }

        public bool IsInitialized
        {
            // True as soon as Initialize has stored a non-null factory.
            get { return !ReferenceEquals(_loggerFactory, null); }
        }

        public void Initialize(ILoggerFactoryView loggerFactory, IDictionaryView configuration)
        {
            ThrowIfDisposed();

            // A second call throws and keeps the first factory and logger; a null factory fails on
            // the GetLogger call below and leaves the reporter uninitialized.
            if (!ReferenceEquals(_loggerFactory, null))
            {
                throw new InvalidOperationException("Initialize should not be called more than once");
            }
            _loggerFactory = loggerFactory;
            _logger = _loggerFactory.GetLogger("Reporter");
        }
        
        public void Report(string agentName, IDictionaryView info)
        {
            ThrowIfDisposed();
            if (ReferenceEquals(info, null))
            {
                throw new ArgumentNullException("info");
            }

            if (!IsInitialized)
            {
                if (_logger != null)
                {
                    _logger.LogErrorFormat("Trying to report a notification for agent '{0}' but the reporter is not yet initialized.", agentName);
                }
                throw new InvalidOperationException("Reporter has not been initialized");
            }
            var entries = new LogicEntry();
            var genericconfig = new GenericConfiguration(string.Empty, new ViewToDictionaryAdapter(info));

            entries.Add("notification_type",(int)ENotificationType.JobNotification);
            // The Id value doubles as the notification key; when Id is absent the key is whatever
            // the failed lookup left, and NotificationCenterSender sends a null key as an empty
            // string.
            var key =SetEntries(genericconfig, EJobInfoKeys.Id, EJobKey.jobid_advise, entries);
            SetEntries(genericconfig, EJobInfoKeys.State, EJobKey.state, entries);
            SetEntries(genericconfig, EJobInfoKeys.Status, EJobKey.xstatus_statuscode, entries);
            SetEntries(genericconfig, EJobInfoKeys.StatusExtraInfo, EJobKey.xstatus_extrainfo, entries);
            SetEntries(genericconfig, EJobInfoKeys.Completion, EJobKey.status_percentcompleted, entries);
            SetEntries(genericconfig, EJobInfoKeys.CurrentStep, EJobKey.status_currentstep, entries);
            SetEntries(genericconfig, EJobInfoKeys.TotalStep, EJobKey.status_totalstep, entries);
            SetEntries(genericconfig, EJobInfoKeys.StartDateTime, EJobKey.status_start_datetime, entries);
            SetEntries(genericconfig, EJobInfoKeys.EndDateTime, EJobKey.status_end_datetime, entries);
            var targetstring = SetEntries(genericconfig, EJobInfoKeys.TargetsCount, EJobKey.targets_number, entries);
            int targetcount;
            // For example "3" adds entries for targets 0, 1 and 2; a missing, non-numeric or zero
            // value adds none, and a negative count also skips the loop.
            if (int.TryParse(targetstring,out targetcount))
            {
                for (int i = 0; i < targetcount; i++)
                {
                    // Targets are read as the info key name followed by the index, e.g. "State0",
                    // and written under the target key with XNUM replaced by that index, e.g.
                    // targets_target0_state.
                    SetEntries(genericconfig, EJobTargetInfoKeys.State, EJobTargetKey.targets_targetXNUM_state, entries, i);
                    SetEntries(genericconfig, EJobTargetInfoKeys.Status, EJobTargetKey.targets_targetXNUM_xstatus_statuscode, entries, i);
                    SetEntries(genericconfig, EJobTargetInfoKeys.StatusExtraInfo, EJobTargetKey.targets_targetXNUM_xstatus_extrainfo, entries, i);
                    SetEntries(genericconfig, EJobTargetInfoKeys.Completion, EJobTargetKey.targets_targetXNUM_status_percentcompleted, entries, i);
                    SetEntries(genericconfig, EJobTargetInfoKeys.Destination, EJobTargetKey.targets_targetXNUM_destination, entries, i);
                }
            }

            var args = new NotificationsArgs
            {
                Entries = entries,
                Key = key,
                NotificationName = NotificationName
            };

            if (_logger.IsDebugEnabled)
            {
                var notificationToString = ConvertNotificationArgsToString(args);
                _logger.LogDebugFormat("Forwarding notification: {0}...", notificationToString);
            }

            // A token that is already cancelled keeps the delegate from starting; once it is
            // running, cancellation does not interrupt the send.
            var task = Task.Factory.StartNew(
                () => _notificationCenterSender.SendNotification(args),
                _cts.Token);

            // Runs once the send ends however it ends, logging an error for a fault or
            // cancellation; it is not awaited, so its log line may appear after Report returns.
            task.ContinueWith(t =>
            {
                if (t.Status == TaskStatus.RanToCompletion)
                {
                    _logger.LogDebugFormat("Notification (Name={0},Key={1}) successfully forwarded.",
                        args.NotificationName, args.Key);
                }
                else
                {
                    _logger.LogErrorFormat("Notification (Name={0},Key={1}) has not been forwarded.",
                        args.NotificationName, args.Key);
                }
            });

            try
            {
                // Blocks the caller until the send ends; if the send threw, Wait throws an
                // AggregateException wrapping that error, which is not caught here and reaches the
                // caller.
                task.Wait(_cts.Token);
            }
            catch (OperationCanceledException)
            {
                // Reached when Dispose cancels the token while this call is waiting; the send
                // itself may still be running.
                throw new OperationCanceledException("The reporter did not wait for completion of the send operation because the operation has been canceled by the application.");
            }
        }

        /// <summary>
        /// Copies one job value under its renamed key if present and returns the looked-up value
        /// either way, so Report can reuse Id and TargetsCount.
        /// </summary>
        private static string SetEntries(GenericConfiguration info, EJobInfoKeys key, EJobKey xsquareKey,
            LogicEntry entries)
        {
            string value;
            if (info.TryGetParameter(key.ToString(), out value))
            {
                entries.Add(xsquareKey.ToString(), value);
            }
            return value;
        }

        private static string SetEntries(GenericConfiguration info, EJobTargetInfoKeys key, EJobTargetKey xsquareTargetKey,
            LogicEntry entries,int position)
        {
            string value;
            // Adding an int to an enum concatenates the member name and the index, so Completion
            // at position 2 reads Completion2 and is written as
            // targets_target2_status_percentcompleted.
            if (info.TryGetParameter(key + position.ToString(), out value))
            {
                entries.Add(xsquareTargetKey.ToString().Replace("XNUM",position.ToString(CultureInfo.InvariantCulture)), value);
            }
            return value;
        }


        public void Dispose()
        {
            // Set before cancelling so any call made after this point fails in ThrowIfDisposed;
            // calling Dispose again only repeats the cancel, which has no further effect.
            _disposed = true;

            _cts.Cancel();
        }

        #endregion

        #region Private Methods

        private void ThrowIfDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().ToString(), "The reporter has been already disposed.");
            }
        }

        private static string ConvertNotificationArgsToString(NotificationsArgs notificationArgs)
        {
            var sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture, "Notification: Name ={0}, Key={1}, entries=[", 
                notificationArgs.NotificationName,
                notificationArgs.Key);
            foreach (var s in notificationArgs.Entries ?? new IEntry[0])
            {
                sb.AppendFormat("[key: {0}, value={1}]", s.Key,s.Value);
            }
            sb.Append("]");
            return sb.ToString();
        }

        #endregion
    }
}
