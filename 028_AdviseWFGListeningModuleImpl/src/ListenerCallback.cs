using System;
using Advise.JobNotification;
using Gateway.Listening.AddInViews;

namespace Advise.WFG.ListeningModule.Impl
{
    /// <summary>
    /// A workflow's registration: the event to call back and the predicates a job notification
    /// must meet. Two callbacks are equal when their instance key and event are, whatever their
    /// predicates; the state flags are read and written under a lock on the callback.
    /// </summary>
    internal class ListenerCallback : IDisposable
    {
        public string WorkflowInstanceKey { get; set; }

        public IEventView Event { get; set; }

        public Predicate<JobInfo>[] Predicates { get; set; }

        /// <summary>
        /// True while the event is being invoked.
        /// </summary>
        public bool InTreament { get; set; }

        /// <summary>
        /// True once the event has been invoked with success, or the callback disposed; it is not
        /// invoked again.
        /// </summary>
        public bool Done { get; set; }

        public void Dispose()
        {
            lock (this)
            {
                Done = true;
            }
        }

        public override bool Equals(object obj)
        {
            var other = obj as ListenerCallback;
            return other != null && WorkflowInstanceKey == other.WorkflowInstanceKey && Equals(Event, other.Event);
        }

        public override int GetHashCode()
        {
            return (WorkflowInstanceKey ?? string.Empty).GetHashCode() ^ (Event == null ? 0 : Event.GetHashCode());
        }
    }
}
