using System;
using System.ComponentModel.Composition.Hosting;
using System.ServiceModel;
using System.ServiceModel.Activities;
using System.Xaml;
using ProjectBase.Logging;
using ProjectBase.Tools.Logging.Wrapper;
using Workflow.Common.Activities.Interfaces;

namespace Workflow.Common.Activities.Hosting
{
    /// <summary>
    /// Hosts the workflow service of one <see cref="WorkflowPack"/>, in the pack's own AppDomain
    /// (the manager reaches it by reference), and tells its listener when the host faults.
    /// </summary>
    public class WorkflowAgent : MarshalByRefObject, IDisposable
    {
        private static readonly ILogger Logger = LoggerHelper.GetLogger(typeof(WorkflowAgent));

        private WorkflowServiceHost _host;
        private IWorkflowAgentEventListener _listener;

        public WorkflowPack WorkflowPack { get; private set; }

        /// <summary>
        /// Loads the pack's xamlx and opens its service at <paramref name="agentUri"/>, with the
        /// extensions that the pack's MEF <see cref="IWorkflowExtensionFactory"/> exports give for
        /// the pack's configuration.
        /// </summary>
        public void Init(WorkflowPack pack, Uri agentUri, Uri gatewayUri, IWorkflowAgentEventListener listener)
        {
            WorkflowPack = pack;
            _listener = listener;
            var service = (WorkflowService)XamlServices.Load(pack.XamlxLocation);
            _host = new WorkflowServiceHost(service, agentUri);
            var extensions = 0;
            using (var container = new CompositionContainer(new DirectoryCatalog(pack.AssemblyPath)))
            {
                foreach (var factory in container.GetExportedValues<IWorkflowExtensionFactory>())
                {
                    _host.WorkflowExtensions.Add(factory.GetExtension(pack.Configuration));
                    extensions++;
                }
            }
            _host.Faulted += (sender, e) => _listener.WorkflowAgentFaulted(this);
            _host.Open();
            Logger.LogInfoFormat("Workflow '{0}' {1} hosted at '{2}' with {3} extension(s).", pack.Name, pack.Version, agentUri, extensions);
        }

        /// <summary>
        /// Closes the service host (aborts it if it faulted); a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            var host = _host;
            _host = null;
            if (host == null)
            {
                return;
            }
            if (host.State == CommunicationState.Faulted)
            {
                host.Abort();
            }
            else
            {
                host.Close();
            }
        }

        /// <summary>
        /// Null keeps the remoting lease from expiring while the manager holds the agent.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
