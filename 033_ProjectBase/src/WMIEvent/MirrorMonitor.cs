using System;
using System.Collections.Generic;
using System.Management;
using System.Threading;

namespace ProjectBase.WMIEvent
{
    /// <summary>
    /// Responsible to monitoring the database mirroring state.
    /// Events will be triggered according to WMI events.
    /// </summary>
    public class MirrorMonitor
    {
        //The WMI watcher receiving the mirroring events.
        private ManagementEventWatcher serverMonitor;

        //The received events, used to determine failovers.
        private Stack<MirrorEvent> _eventStack;

        //Timer used to wait before raising a failover event.
        private Timer failoverTimer;

        /// <summary>
        /// Set once a manual or automatic failover state is seen. Cleared only when the failover
        /// timer elapses, after its notification (if anyone subscribed) has been raised.
        /// </summary>
        private bool failingOver;

        /// <summary>
        /// True while a one-shot failover timer is armed.
        /// </summary>
        private bool failoverPending;

        //True when failover events should be raised.
        private bool failoverOnlyEvent;

        //The database name whose ti monitor the mirroring state.
        public string DatabaseName { get; private set; }

        /// <summary>
        /// Gets the prefferedServer for this monitoring operation
        /// </summary>
        public ServerInformation PrefferedServer { get; private set; }

        /// <summary>
        /// Raised when an Event is received from WMI.
        /// No filtering is done on the received event.
        /// </summary>
        public event EventHandler<MirrorEventArgs> WMIEventReceive;

        /// <summary>
        /// Gets the threshold to wait before considering an event as resolved.
        /// </summary>
        public TimeSpan WaitForFailoverThreshold { get; private set; }

        /// <summary>
        /// Raised when an automatic failver occured.
        /// WaitForFailover must be not null to receive failover event.
        /// </summary>
        public event EventHandler<MirrorEventArgs> AutomaticFailover;
        
        /// <summary>
        /// Raised when a manual failover occured.
        /// WaitForFailover must be not null to receive failover event.
        /// </summary>
        public event EventHandler<MirrorEventArgs> ManualFailover;

        /// <summary>
        /// Guards the stack and the timer state between the WMI callback thread and timer
        /// callbacks.
        /// </summary>
        private readonly object eventSynchronization = new object();

        /// <summary>
        /// Constructor for a Mirror Monitor.
        /// </summary>
        /// <param name="prefferedServer">The prefered server to raise events.</param>
        /// <param name="waitForFailoverThreshold">
        /// Threshold time to wait after an event for raising the failover event.
        /// Null to not raise failover event.
        /// </param>
        /// <param name="databaseName">Database name whose events should be watched.</param>
        public MirrorMonitor(ServerInformation prefferedServer, TimeSpan? waitForFailoverThreshold, string databaseName)
        {
            PrefferedServer = prefferedServer;
            DatabaseName = databaseName;

            // Without a threshold there is no stack and no timer, and only WMIEventReceive is
            // raised.
            if (waitForFailoverThreshold != null)
            {
                WaitForFailoverThreshold = waitForFailoverThreshold.Value;
                // The capacity is only an initial size; the stack grows as needed.
                _eventStack = new Stack<MirrorEvent>(10);
                // Created with no due time, so it never fires until it is replaced in
                // ProcessStack.
                failoverTimer = new Timer(TimerElapsed);
                failoverOnlyEvent = true;
            }
            else
            {
                failoverOnlyEvent = false;
            }
        }

        /// <summary>
        /// Is raised when the Failover timer has elapsed.
        /// </summary>
        /// <param name="state">The event, if any to dispatch when the failover is done.</param>
        protected void TimerElapsed(object state)
        {
            // The same lock is taken again inside TriggerFailover, which is allowed because
            // Monitor locks are reentrant. Handlers run while this lock is held and block WMI
            // event processing.
            lock (eventSynchronization)
            {
                // The flags are read under the lock. TriggerFailover clears them and a second
                // failover state cancels the timer, so a late callback after either does nothing.
                if (!failingOver || !failoverPending)
                {
                    return;
                }
                var evt = (MirrorEvent)state;
                // The timer carries the event that armed it. A timer armed by PrincipalExposed or
                // a synchronized principal state therefore reports an automatic failover.
                if (evt.State == MirrorState.ManualFailover)
                {
                    OnManualFailover(new MirrorEvent(state as MirrorEvent));
                }
                else
                {
                    OnAutomaticFailover(new MirrorEvent(state as MirrorEvent));
                }
            }
        }

        /// <summary>
        /// Start monitoring the database specified by DatabaseName,
        /// for the server specified by the Names at Instances
        /// </summary>
        public virtual void StartMonitoring()
        {
            // The watcher is created once. Later calls only restart it.
            if (serverMonitor == null)
            {
                InitializeWMIMonitors();
            }
            StartWMIMonitors();
        }

        /// <summary>
        /// Start WMI Events treatment.
        /// </summary>
        protected virtual void StartWMIMonitors()
        {
            serverMonitor.Start();
        }

        /// <summary>
        /// Initialize WMI events.
        /// </summary>
        protected virtual void InitializeWMIMonitors()
        { 
            //Monior the DATABASE_MIRRORING_STATE_CHANGE class to obtain notions of state of the Mirror.
            var queryString = string.Format("SELECT * FROM DATABASE_MIRRORING_STATE_CHANGE WHERE DatabaseName='{0}'",
                                            (DatabaseName ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'"));

            //Monitor only the server we ask for.
            string managementScopeRef = string.Format(@"\\{0}\root\Microsoft\SqlServer\ServerEvents\{1}", PrefferedServer.Name, PrefferedServer.Instance); ;

            // PrefferedServer must not be null.
            var scope = new ManagementScope(managementScopeRef);
            var query = new WqlEventQuery(queryString);

            serverMonitor = new ManagementEventWatcher(scope, query);

            serverMonitor.EventArrived += onWMIMonitorEvent;
        }

        /// <summary>
        /// Called when a WMI event for the database mirroring is received.
        /// The key method for the monitor.
        /// </summary>
        /// <param name="sender">The sender of the WMI Event</param>
        /// <param name="e">Event Arguments</param>
        private void onWMIMonitorEvent(object sender, EventArrivedEventArgs e)
        {
            if (e == null ||
                e.NewEvent == null)
            {
                return;
            }
            // Raised for every event, before the failover filtering, on the WMI callback thread.
            TriggerWMIEvent(new MirrorEvent(e.NewEvent));

            if (!failoverOnlyEvent)
            {
                return;
            }

            //Add a new event on top of our stack for later failover events determination.
            lock (eventSynchronization)
            {
                // A fresh MirrorEvent is parsed so that the stack copy is separate from the one
                // handed to WMIEventReceive.
                _eventStack.Push(new MirrorEvent(e.NewEvent));
            }

            //Determines wheter we should raise a failover event or not.
            ProcessStack();
        }

        private void ProcessStack()
        {
            //Triggered only if failover is needed.
            lock (eventSynchronization)
            {
                // The stack is never empty here because an event was just pushed. Only the newest
                // event is examined.
                MirrorEvent ev = _eventStack.Peek();

                switch (ev.State)
                {
                    case MirrorState.SynchronizedPrincipalWitness:
                    case MirrorState.SynchronizedPrincipalNoWitness:
                        if (failingOver)
                        {
                            // After a failover, a synchronized principal is handled exactly like
                            // PrincipalExposed.
                            goto case MirrorState.PrincipalExposed;
                        }
                        break;
                    case MirrorState.PrincipalExposed:
                        // Only arms when nothing is pending, so repeated reports while a timer is
                        // armed do not push its due time back.
                        if (failoverTimer != null && !failoverPending && failingOver)
                        {
                            //A network failout occured. Or it s a startup sequentce for the DB :
                            //The database needs to be mounted prior to begin mirroring.
                            //In some cases, the sequence repports principal exposed for a really
                            //little while. To avoid false failover detection, some time is give
                            //to the server for recovery before failover is triggered.
                            //The timer is reset at each post mount event (3,2,1) and finally a
                            //compionment event is fired.
                            failoverTimer.Dispose();
                            // A period of -1 ms makes this a one-shot timer that fires once after
                            // WaitForFailoverThreshold.
                            failoverTimer = new Timer(TimerElapsed, new MirrorEvent(ev), WaitForFailoverThreshold, new TimeSpan(0, 0, 0, 0, -1));
                            failoverPending = true;
                        }
                        break;
                    case MirrorState.ManualFailover:
                    case MirrorState.AutomaticFailover:
                        failingOver = true;
                        // Failover states toggle the timer. The first one arms it, a second one
                        // within the threshold cancels it, and the next principal state re-arms
                        // it.
                        if (failoverPending)
                        {
                            failoverPending = false;
                            failoverTimer.Change(new TimeSpan(0, 0, 0, 0, -1), new TimeSpan(0, 0, 0, 0, -1));
                            failoverTimer.Dispose();
                        }
                        else
                        {
                            if (failoverTimer != null)
                            {
                                failoverTimer.Dispose();
                            }
                            // The copy of the failover event lets TimerElapsed tell a manual
                            // failover from an automatic one.
                            failoverTimer = new Timer(TimerElapsed, new MirrorEvent(ev), WaitForFailoverThreshold, new TimeSpan(0, 0, 0, 0, -1));
                            failoverPending = true;
                        }
                        break;
                    case MirrorState.NullNotification:
                    case MirrorState.SynchronizedMirrrorWitness:
                    case MirrorState.SynchronizedMirrorNoWitness:
                    case MirrorState.PrincipalConnectionLost:
                    case MirrorState.MirrorConnectionLost:
                    case MirrorState.MirroringSuspended:
                    case MirrorState.NoQuorum:
                    case MirrorState.SynchronizingMirror:
                    case MirrorState.SynchonizingPrincipal:
                        // Unrelated states are removed at once, so the top of the stack stays the
                        // latest failover-relevant event.
                        _eventStack.Pop();
                        break;
                    default:
                        // Any other state throws on the WMI callback thread. The lock is released
                        // as the exception leaves.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Stop monitoring the DB mirroring state.
        /// </summary>
        public virtual void StopMonitoring()
        {
            // Disposing the timer drops any pending failover notification.
            if (failoverTimer != null)
            {
                failoverTimer.Dispose();
                failoverPending = false;
            }
            StopWMIMonitors();
        }

        /// <summary>
        /// Stop WMI Events treatment.
        /// </summary>
        protected virtual void StopWMIMonitors()
        {
            // The watcher exists only after StartMonitoring has run.
            serverMonitor.Stop();
        }

        /// <summary>
        /// Called when a failover must be raised.
        /// </summary>
        /// <param name="ev">The Mirror associated Event.</param>
        protected virtual void OnAutomaticFailover(MirrorEvent ev)
        {
            EventHandler<MirrorEventArgs> failover = AutomaticFailover;
            TriggerFailover(failover, ev);
        }

        /// <summary>
        /// Called when a failover must be raised.
        /// </summary>
        /// <param name="ev">The Mirror associated Event.</param>
        protected virtual void OnManualFailover(MirrorEvent ev)
        {
            EventHandler<MirrorEventArgs> failover = ManualFailover;
            TriggerFailover(failover, ev);
        }

        /// <summary>
        /// Raises the specified failover with the specified mirror event.
        /// </summary>
        /// <param name="failover">The failover to raise.</param>
        /// <param name="ev">The data about the mirror event.</param>
        void TriggerFailover(EventHandler<MirrorEventArgs> failover, MirrorEvent ev)
        {
            // With no subscriber, nothing is raised, but the stack and the flags are still reset.
            if (failover != null)
            {
                //single node monitor, no failover is really occuring.
                var serverInfo = new ServerInformation(ev.ServerName, ev.Instance, null);
                var ea = new MirrorEventArgs(serverInfo, serverInfo, ev);
                failover(this, ea);
            }
            lock (eventSynchronization)
            {
                // The reset happens only after the handlers return. A handler that throws leaves
                // the stack and the flags as they were.
                _eventStack.Clear();
                failingOver = false;
                failoverPending = false;
            }
        }

        void TriggerWMIEvent(MirrorEvent ev)
        {
            var serverInfo = new ServerInformation(ev.ServerName, ev.Instance, null);
            var ea = new MirrorEventArgs(serverInfo, serverInfo, ev);
            if (WMIEventReceive != null)
            {
                WMIEventReceive(this, ea);
            }
        }
        /// <summary>
        /// Gets a string representation of this object.
        /// </summary>
        /// <returns>This object, in a string representation.</returns>
        public override string ToString()
        {
            return string.Format("\nPrincipal : {0}\nMirror : {1}\nDatabase name : {2}", PrefferedServer.ToString(), PrefferedServer.ToString(), DatabaseName.ToString());
        }
    }
}
