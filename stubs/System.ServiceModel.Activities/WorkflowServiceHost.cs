// Stands in for System.ServiceModel.Activities' WorkflowServiceHost (WF4 services): it does not run
// the workflow; it keeps the service, its address and its extensions, and goes through the states
// of a communication object. Like a service whose definition is replaced, it faults when a *.xamlx
// file in its AppDomain's folder changes (that is how a fault is made on purpose here).
using System.Activities.Hosting;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;

namespace System.ServiceModel.Activities
{
    /// <summary>
    /// Hosts a workflow service at its base addresses.
    /// </summary>
    public class WorkflowServiceHost
    {
        private readonly WorkflowInstanceExtensionManager _workflowExtensions = new WorkflowInstanceExtensionManager();
        private readonly object _lock = new object();
        private FileSystemWatcher _watcher;

        public WorkflowServiceHost(WorkflowService serviceDefinition, params Uri[] baseAddresses)
        {
            if (serviceDefinition == null)
            {
                throw new ArgumentNullException("serviceDefinition");
            }
            ServiceDefinition = serviceDefinition;
            BaseAddresses = new ReadOnlyCollection<Uri>(baseAddresses);
            State = CommunicationState.Created;
        }

        /// <summary>
        /// Raised once, on a pool thread, when the opened host faults.
        /// </summary>
        public event EventHandler Faulted;

        public WorkflowService ServiceDefinition { get; private set; }

        public ReadOnlyCollection<Uri> BaseAddresses { get; private set; }

        public WorkflowInstanceExtensionManager WorkflowExtensions
        {
            get { return _workflowExtensions; }
        }

        public CommunicationState State { get; private set; }

        public void Open()
        {
            if (State != CommunicationState.Created)
            {
                throw new InvalidOperationException("The host can be opened only once.");
            }
            _watcher = new FileSystemWatcher(AppDomain.CurrentDomain.BaseDirectory, "*.xamlx");
            FileSystemEventHandler changed = (sender, e) => ThreadPool.QueueUserWorkItem(state => Fault());
            _watcher.Changed += changed;
            _watcher.Deleted += changed;
            _watcher.EnableRaisingEvents = true;
            State = CommunicationState.Opened;
        }

        public void Close()
        {
            if (State == CommunicationState.Faulted)
            {
                throw new CommunicationObjectFaultedException("The host has faulted; abort it.");
            }
            Abort();
        }

        public void Abort()
        {
            lock (_lock)
            {
                if (_watcher != null)
                {
                    _watcher.Dispose();
                    _watcher = null;
                }
                State = CommunicationState.Closed;
            }
        }

        private void Fault()
        {
            lock (_lock)
            {
                if (State != CommunicationState.Opened)
                {
                    return;
                }
                State = CommunicationState.Faulted;
            }
            var faulted = Faulted;
            if (faulted != null)
            {
                faulted(this, EventArgs.Empty);
            }
        }
    }
}
