/*
 * Hosts discovered workflow packs, each in its own AppDomain, and registers every hosted agent
 * with a gateway. Start loads the packs, rejects duplicate names, then initializes the packs one
 * at a time and waits for each; a persistence failure wrapped in a CommunicationException is
 * retried. Each hosted environment is stored under its pack name and posted to the registration
 * sender, whose delegate asks the gateway for an agent id. Faulted agents are torn down and
 * restarted in the background. Dispose cancels pending work, stops the sender, unregisters and
 * unloads every environment, and releases the gateway client; a shared lock keeps Start and
 * Dispose from overlapping.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.DurableInstancing;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Gateway.RegistrationService.Model;
using ProjectBase.Configuration;
using ProjectBase.Logging;
using ProjectBase.Tools.Logging.Wrapper;
using ServiceStack.ServiceClient.Web;
using Workflow.Common.Activities;
using Workflow.Common.Activities.Hosting;

namespace Workflow.Hosting
{
    /// <summary>
    /// Derives from MarshalByRefObject because it is handed by reference to agents living in other
    /// AppDomains as their event listener.
    /// </summary>
    public sealed class WorkflowAgentManager : MarshalByRefObject, IWorkflowAgentEventListener,IDisposable
    {
        private static readonly ILogger Logger = LoggerHelper.GetLogger(typeof(WorkflowAgentManager));
        /// <summary>
        /// Passed to every unregistration call; at five seconds it bounds how long each agent can
        /// hold up Dispose.
        /// </summary>
        private static readonly TimeSpan GatewayAgentTimeout = TimeSpan.FromSeconds(5);

        private readonly IWorkflowAgentDiscoverer _workFlowRepository;
        private readonly Uri _rootUri;
        /// <summary>
        /// Keyed by pack name, the same key used by InitWorkflow, WorkflowAgentFaulted and Dispose.
        /// </summary>
        private readonly ConcurrentDictionary<string, WorkflowEnvironment> _workflowEnvironnements;
        private readonly string _originalConfigFile;
        private readonly IGatewayClient _gatewayClient;
        private readonly Uri _gatewayUri;
        /// <summary>
        /// Held by Start for the whole load and by Dispose for the whole teardown.
        /// </summary>
        private readonly object _lock;
        private readonly AsyncRegistrationSender _asyncRegistrationSender;
        /// <summary>
        /// Cancelled only by Dispose; its token drives the parameterless Start, the registration
        /// check and every fault restart.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;
        private readonly bool _generateMissingWorkflowIdentity;

        /// <summary>
        /// ConcurrentDictionary.Values gives a snapshot, so callers can enumerate it while agents
        /// are added or removed.
        /// </summary>
        internal IEnumerable<WorkflowEnvironment> WorkflowEnvironments { get { return _workflowEnvironnements.Values; } }

        /// <summary>
        /// Uses a real GatewayService, the current AppDomain's configuration file, and no
        /// generation of missing workflow identities.
        /// </summary>
        public WorkflowAgentManager(IWorkflowAgentDiscoverer workFlowRepository, Uri rootUri, Uri gatewayUri)
            : this(
                workFlowRepository,
                rootUri,
                gatewayUri,
                new GatewayService(gatewayUri),
                AppDomain.CurrentDomain.SetupInformation.ConfigurationFile,
                false)
        {
        }

        public WorkflowAgentManager(IWorkflowAgentDiscoverer workFlowRepository, Uri rootUri, Uri gatewayUri, IGatewayService gatewayService, string originalConfigFile, bool generateMissingWorkflowIdentity)
        {
            if (workFlowRepository == null)
            {
                throw new ArgumentNullException("workFlowRepository");
            }
            if (rootUri == null)
            {
                throw new ArgumentNullException("rootUri");
            }
            if (originalConfigFile == null)
            {
                throw new ArgumentNullException("originalConfigFile");
            }
            // The file must exist because every agent AppDomain is created with it as its
            // configuration file.
            if (!File.Exists(originalConfigFile))
            {
                throw new ArgumentException("The provided configuration file does not exist.", "originalConfigFile");
            }
            if (gatewayUri == null)
            {
                throw new ArgumentNullException("gatewayUri");
            }
            if (gatewayService == null)
            {
                throw new ArgumentNullException("gatewayService");
            }

            _lock = new object();
            _generateMissingWorkflowIdentity = generateMissingWorkflowIdentity;
            _workFlowRepository = workFlowRepository;
            _rootUri = rootUri;
            _originalConfigFile = originalConfigFile;
            _gatewayUri = gatewayUri;
            // One client is built here and shared by all registrations and unregistrations; it is
            // released only at the end of Dispose.
            _gatewayClient = gatewayService.CreateGatewayClient(gatewayUri.ToString());
            _workflowEnvironnements = new ConcurrentDictionary<string, WorkflowEnvironment>();
            _cancellationTokenSource = new CancellationTokenSource();

            // Create sender
            _asyncRegistrationSender = new AsyncRegistrationSender(new NonPeristingNotificationService(), SendAgentRegistration);
            // A failed registration is only logged, with the exception message and not the stack.
            _asyncRegistrationSender.ExceptionRaised += exception =>
                {
                    Logger.LogErrorFormat("Failed to register workflow agent to the gateway: '{0}'. Will try again later.", exception.Message);
                    return false;
                };
        }

        public void Start()
        {
            Start(_cancellationTokenSource.Token);
        }

        /// <summary>
        /// Blocks until every pack has been tried, because LoadAgents waits on each initialization
        /// in turn.
        /// </summary>
        public void Start(CancellationToken cancellationToken)
        {
            // Because the lock is held for the entire load, a concurrent Dispose can only proceed
            // once this returns or throws on cancellation.
            lock (_lock)
            {
                // Start send
                _asyncRegistrationSender.Start();

                // Runs after the sender has started, because each successful initialization posts
                // its environment to it.
                LoadAgents(_generateMissingWorkflowIdentity, cancellationToken);
            }
        }

        public void Dispose()
        {
            // Cancelled before taking the lock: a parameterless Start that holds the lock is
            // waiting on this token, so cancelling first lets it give up the lock. Passing false
            // runs every callback even if one throws.
            _cancellationTokenSource.Cancel(false);

            lock (_lock)
            {
                if (_asyncRegistrationSender != null)
                {
                    // Stopped first: it waits for a registration in flight, so that its agent has
                    // its id and is unregistered below; the queued ones are skipped as cancelled.
                    _asyncRegistrationSender.Stop();
                }
                if (_workflowEnvironnements != null)
                {
                    // The keys are copied so the removals inside the parallel loop do not change
                    // the sequence being iterated.
                    var keys = _workflowEnvironnements.Keys.ToArray();
                    // Agents are unregistered in parallel, so at most about one gateway timeout
                    // passes instead of one per agent.
                    Parallel.ForEach(keys, key =>
                    {
                        WorkflowEnvironment environment;
                        // This can fail if the fault handler removed the same entry in the
                        // meantime, and that agent is then left to the handler.
                        var success = _workflowEnvironnements.TryRemove(key, out environment);
                        if (!success)
                        {
                            Logger.LogWarnFormat("Environment not longer exists. Probably disposing agent manager multiple times.");
                            return;
                        }
                        try
                        {
                            // Must come before environment.Dispose, because
                            // SendAgentUnregistration skips environments that are already
                            // disposed.
                            SendAgentUnregistration(environment);
                        }
                        catch (TimeoutException exception)
                        {
                            Logger.LogErrorFormat("Could not send unregistration for agent '{0}': {1}", environment.AgentId, exception.Message);
                        }
                        catch (WebServiceException exception)
                        {
                            // WebServiceException reports its reason through ErrorMessage instead
                            // of Message; the final catch covers everything else, so the loop
                            // never throws.
                            Logger.LogErrorFormat("Could not send unregistration for agent '{0}': {1}", environment.AgentId, exception.ErrorMessage);
                        }
                        catch (WebException exception)
                        {
                            Logger.LogErrorFormat("Could not send unregistration for agent '{0}': {1}", environment.AgentId, exception.Message);
                        }
                        catch (Exception exception)
                        {
                            Logger.LogErrorFormat("Could not send unregistration for agent '{0}': {1}", environment.AgentId, exception.Message);
                        }
                        // Runs whether or not unregistration succeeded, so every AppDomain is
                        // unloaded.
                        environment.Dispose();
                    });
                    // Clears any entry added by a restart that finished while the loop was
                    // running.
                    _workflowEnvironnements.Clear();
                }
                // Disposed last, after all unregistrations that use it have finished.
                if (_gatewayClient != null)
                {
                    ((IDisposable)_gatewayClient).Dispose();
                }
            }
        }

        #region IWorkflowAgentEventListener Members

        /// <summary>
        /// Called across the AppDomain boundary by a hosted agent, because the manager was passed
        /// to it as the listener in InitWorkflow.
        /// </summary>
        public void WorkflowAgentFaulted(WorkflowAgent agent)
        {
            Logger.LogErrorFormat("WorkflowAgent agent '{0}' has faulted. Try to start it again", agent.WorkflowPack.Name);

            // The pack is read before the agent is disposed, because it is needed afterwards for
            // the lookup and for the restart.
            WorkflowPack wfPack = agent.WorkflowPack;
            agent.Dispose();

            WorkflowEnvironment environment;
            // A failed TryRemove means either Dispose already took the entry or the fault happened
            // before InitWorkflow added it.
            var success = _workflowEnvironnements.TryRemove(wfPack.Name, out environment);
            if (!success)
            {
                Logger.LogErrorFormat("Environment for WorkflowAgent agent '{0}' has already been " +
                    "removed or the failure occured in the initialization. Do not try to start again the agent in " +
                    "this fault handler (if the failure occured in the initialization, another handler " +
                    "might do the retry.", wfPack.Name);
                return;
            }

            // Runs on a new task so the faulting agent's call returns without waiting for the
            // retry loop; it uses the manager's token so Dispose stops the restart. The faulted
            // agent's registration and AppDomain go first, so that each restart leaves none behind.
            Task.Factory.StartNew(() =>
                {
                    try
                    {
                        SendAgentUnregistration(environment);
                    }
                    catch (Exception exception)
                    {
                        Logger.LogErrorFormat("Could not send unregistration for agent '{0}': {1}", environment.AgentId, exception.Message);
                    }
                    environment.Dispose();
                    return InitWorkflowWithRetryOnPersitenceFailureAsync(wfPack.Name, wfPack, _cancellationTokenSource.Token);
                });
        }

        #endregion

        /// <summary>
        /// Returning null gives this remoted object an unlimited lease, so the proxies held by
        /// agents in other AppDomains do not expire.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Runs as the sender's delegate, separate from InitWorkflow, which only posted the
        /// environment.
        /// </summary>
        private void SendAgentRegistration(WorkflowEnvironment environment)
        {
            // Once Dispose has cancelled the token, no new agent id is requested for any
            // environment still waiting.
            if (_cancellationTokenSource.IsCancellationRequested)
            {
                Logger.LogInfoFormat("Workflow agent manager activities have been canceled. Not sending registration request for '{0}'.", environment.XamlxLocation);
                return;
            }
            // An environment can be disposed between Post and this call by the fault handler, by
            // InitWorkflow's failure path or by Dispose.
            if (environment.IsDisposed)
            {
                Logger.LogInfoFormat("Workflow environment for '{0}' already disposed. Not sending registration request.", environment.XamlxLocation);
                return;
            }

            // The gateway gets the pack name, the agent's base URI and its parsed version as a
            // string.
            var request = new RegisterAgentRequest
                {
                    Name = environment.ServiceName,
                    RootUrl = environment.Uri.ToString(),
                    Version = environment.WorkflowVersion.ToString()
                };

            RegisterAgentResponse response = null;
            Exception exception = null;
            // Only socket, web and web-service failures are captured to be logged; any other
            // exception propagates from Post unlogged.
            try
            {
                response = _gatewayClient.Post<RegisterAgentResponse, RegisterAgentRequest>(request);
            }
            catch (SocketException exep)
            {
                exception = exep;
            }
            catch (WebException exep)
            {
                exception = exep;
            }
            catch (WebServiceException exep)
            {
                exception = exep;
            }

            if (exception != null)
            {
                Logger.LogWarnFormat("Could not send registration for workflow environment '{0}'. Check that the gateway is running. Exception: '{1}'", environment.XamlxLocation, exception);
                // Rethrown so the sender sees the failure, and AgentId stays null.
                throw exception;
            }

            Logger.LogInfoFormat("Agent for workflow '{0}' has received the id '{1}' from the gateway.", environment.XamlxLocation, response.Id);
            // A non-null AgentId is what later allows SendAgentUnregistration to contact the
            // gateway.
            environment.AgentId = response.Id;
        }

        /// <summary>
        /// Does nothing for disposed or never-registered environments; otherwise any gateway error
        /// or timeout reaches the caller, and both callers catch it.
        /// </summary>
        private void SendAgentUnregistration(WorkflowEnvironment environment)
        {
            if (environment.IsDisposed)
            {
                Logger.LogInfoFormat("Workflow environment for '{0}' already disposed. Not sending unregistration request.", environment.XamlxLocation);
                return;
            }
            if (environment.AgentId == null)
            {
                Logger.LogInfoFormat("Agent of workflow environment for '{0}' has not received an Id. Not sending unregistration request.", environment.XamlxLocation);
                return;
            }
            // Value is read only after the null check above.
            _gatewayClient.UnregisterAgent(environment.AgentId.Value, GatewayAgentTimeout);
        }

        /// <summary>
        /// Uses two passes. The first checks every pack and rejects duplicate names before anything
        /// is hosted, so a duplicate aborts Start with no AppDomain created. The second hosts the
        /// packs in order.
        /// </summary>
        private void LoadAgents(bool generateMissingIdentity, CancellationToken cancellationToken)
        {
            // The sequence may be lazy, as the directory discoverer's is, so files are found only
            // as the loop below enumerates it.
            IEnumerable<WorkflowPack> workflowPacks = _workFlowRepository.GetWorkflowPacks(generateMissingIdentity);

            // Just to improve errors reporting
            Dictionary<string, WorkflowPack> packs = new Dictionary<string, WorkflowPack>();
            foreach (var workflowPack in workflowPacks)
            {
                cancellationToken.ThrowIfCancellationRequested();

                // Runs for every pack before any is hosted, so an exception from it stops Start
                // before anything is loaded.
                workflowPack.CheckPack();

                WorkflowPack alreadyPresent;
                // For example, two packs named Orders at different paths throw here, and the
                // message names both paths.
                if (packs.TryGetValue(workflowPack.Name, out alreadyPresent))
                {
                    var error = string.Format(
                        CultureInfo.InvariantCulture,
                        "There is more than one workflow with the name '{0}': '{1}' and '{2}'.",
                        workflowPack.Name,
                        alreadyPresent.XamlxLocation,
                        workflowPack.XamlxLocation);
                    throw new InvalidOperationException(error);
                }
                packs.Add(workflowPack.Name, workflowPack);
            }

            // Reminder: you will wait here until all workflows have been loaded and activated
            foreach (var packKvp in packs)
            {
                // Hosting an already collected pack is skipped once Dispose or the caller cancels.
                cancellationToken.ThrowIfCancellationRequested();

                // Notice that we handle the errors (even unexpected one) internally. 
                // If initialization failed, the corresponding workflow will not be started.
                InitWorkflowWithRetryOnPersitenceFailureAsync(
                    packKvp.Value.Name, packKvp.Value, cancellationToken)
                    .Wait(cancellationToken);
            }
        }

        /// <summary>
        /// Builds one environment. A new AppDomain gets a WorkflowAgent proxy created inside it,
        /// which is initialized, stored and posted for registration. On any failure the environment
        /// is disposed, its entry is removed and the exception is rethrown to the retry wrapper.
        /// </summary>
        private void InitWorkflow(WorkflowPack workflowPack, CancellationToken cancellationToken)
        {
            WorkflowEnvironment environment = null;
            Logger.LogInfoFormat("starting to load service defined in '{0}'", workflowPack.XamlxLocation);
            // Relative resolution keeps the root's path only up to its last slash: a root path
            // /svc/ with pack Orders gives /svc/WorkflowAgents/Orders, while /svc gives
            // /WorkflowAgents/Orders.
            var uri = new Uri(_rootUri, "WorkflowAgents/" + workflowPack.Name);

            try
            {
                cancellationToken.ThrowIfCancellationRequested();

                // Initialize workflow
                var domain = AppDomainFactory.Create(workflowPack.Name, _originalConfigFile, workflowPack.AssemblyPath);
                // Version.Parse throws on a malformed pack version, and that exception ends in the
                // catch below.
                environment = new WorkflowEnvironment(domain, workflowPack.Configuration, workflowPack.XamlxLocation, uri, Version.Parse(workflowPack.Version), workflowPack.Name);

                // Create AppDomain and proxy to workflow
                AssemblyName assemblyName;
                // The host's own WorkflowAgent assembly supplies the simple name to look for, but
                // the type is created from the copy found in the pack folder.
                var type = typeof(WorkflowAgent);
                var workflowAgentName = type.Assembly.GetName().Name;
                // Fails when no .dll directly in the pack folder has that simple name.
                if (!TryGetAssemblyName(workflowPack.AssemblyPath, workflowAgentName, out assemblyName))
                {
                    var error = string.Format("Could not find the assembly '{0}' in folder {1}.", workflowAgentName, workflowPack.AssemblyPath);
                    throw new InvalidOperationException(error);
                }
                try
                {
                    // CreateInstanceAndUnwrap creates the agent inside the new AppDomain and
                    // returns a proxy to it; the full assembly name pins version, culture and key.
                    environment.WorkflowWrapper = (WorkflowAgent) environment.Domain.CreateInstanceAndUnwrap(assemblyName.FullName, type.FullName);
                }
                catch (TypeLoadException exception)
                {
                    // Friendly message
                    var error = string.Format("Could not instanciate '{0}' from assembly {1} when loading '{2}'.", type.FullName, assemblyName, workflowPack.XamlxLocation);
                    throw new InvalidOperationException(error, exception);
                }
                cancellationToken.ThrowIfCancellationRequested();

                // Passing this makes the agent report faults back to WorkflowAgentFaulted.
                environment.WorkflowWrapper.Init(workflowPack, uri, _gatewayUri, this);
                // The entry is added only after Init succeeds, so a pack whose Init throws never
                // becomes visible to Dispose or the fault handler.
                _workflowEnvironnements.TryAdd(workflowPack.Name, environment);
                Logger.LogInfoFormat("New Workflow Host for '{0}' has been instanciated in AppDomain '{1}'.", workflowPack.XamlxLocation, workflowPack.Name);

                cancellationToken.ThrowIfCancellationRequested();

                // Registration is handed to the sender instead of being sent here, so the gateway
                // being down does not fail hosting.
                _asyncRegistrationSender.Post(environment);

            }
            catch (Exception ex)
            {
                Logger.LogErrorFormat("Got an exception when trying to host worflow '{0}': {1}", workflowPack.XamlxLocation, ex);
                // This unloads the AppDomain as well as the agent; a null environment, when
                // failure came before its creation, is ignored.
                DisposeWorkflowEnvironment(environment);
                WorkflowEnvironment temp;
                // Removing a key that was never added is harmless, so this runs whatever step
                // failed.
                _workflowEnvironnements.TryRemove(workflowPack.Name, out temp);
                // Rethrown so the wrapper can tell a persistence failure, which it retries, from
                // any other failure.
                throw;
            }
        }

        /// <summary>
        /// Retries InitWorkflow every 10 seconds for as long as it fails with a
        /// CommunicationException whose inner exception is InstancePersistenceCommandException. All
        /// other failures, including cancellation, are logged and swallowed, so the task never
        /// faults and LoadAgents moves on to the next pack. Two persistence failures followed by a
        /// success take about 20 seconds plus the three attempts.
        /// </summary>
        private async Task InitWorkflowWithRetryOnPersitenceFailureAsync(string agentName, WorkflowPack workflowPack, CancellationToken cancellationToken)
        {
            try
            {
                var delay = TimeSpan.FromSeconds(10);
                bool retry;
                do
                {
                    retry = false;
                    try
                    {
                        // If the token is already cancelled, the task is cancelled without running
                        // InitWorkflow, and the outer catch logs it.
                        await Task.Factory.StartNew(() => InitWorkflow(workflowPack, cancellationToken), cancellationToken);
                    }
                    catch (CommunicationException ex)
                    {
                        // A CommunicationException with any other inner exception is rethrown to
                        // the outer catch, which ends the retries.
                        var persitenceException = ex.InnerException as InstancePersistenceCommandException;
                        if (persitenceException == null)
                        {
                            throw;
                        }
                        Logger.LogErrorFormat("A persistence error occurred while trying to start the WorkflowAgent agent '{0}'. " +
                            "We will retry in {1} sec...", agentName, delay.TotalSeconds);
                        retry = true;
                    }

                    if (retry)
                    {
                        // Cancelling the token during the wait throws here and ends the loop
                        // through the outer catch.
                        await Task.Delay(delay, cancellationToken);
                    }
                }
                while (retry);
            }
            catch (Exception ex)
            {
                Logger.LogErrorFormat("An unexpected error occurred while trying to start the WorkflowAgent agent '{0}'. " +
                            "Initialization canceled. Please restart the workflow host service once the issue is solved. Error: {1}", agentName, ex);
            }
        }

        /// <summary>
        /// Returns the first .dll in the folder, searched without subfolders unlike the
        /// discoverer's search, whose simple assembly name equals targetName.
        /// AssemblyName.GetAssemblyName only reads metadata and does not load the file into the
        /// calling AppDomain.
        /// </summary>
        private static bool TryGetAssemblyName(string directory, string targetName, out AssemblyName assemblyName)
        {
            assemblyName = null;
            var directoryInfo = new DirectoryInfo(directory);

            var dllFiles = directoryInfo.GetFiles("*.dll");
            foreach (var dllFile in dllFiles)
            {
                var tempAssemblyName = AssemblyName.GetAssemblyName(dllFile.FullName);
                if (tempAssemblyName.Name == targetName)
                {
                    assemblyName = tempAssemblyName;
                    return true;
                }
            }

            return false;
        }

        private static void DisposeWorkflowEnvironment(WorkflowEnvironment environment)
        {
            if (environment == null)
            {
                return;
            }
            environment.Dispose();
        }

        /// <summary>
        /// Each pack gets a domain named after it, with the pack folder as ApplicationBase so its
        /// assemblies resolve from there, and the host's configuration file.
        /// </summary>
        private class AppDomainFactory
        {
            public static AppDomain Create(string name, string configFile, string assemblyPath)
            {
                var setup = new AppDomainSetup
                    {
                        ConfigurationFile = configFile,
                        ApplicationBase = assemblyPath
                    };
                return AppDomain.CreateDomain(name, null, setup);
            }
        }
    }

    /// <summary>
    /// Holds one hosted pack: its AppDomain, the agent proxy, the data sent to the gateway and the
    /// agent id the gateway assigned. Dispose can be called several times.
    /// </summary>
    internal class WorkflowEnvironment : IDisposable
    {
        /// <summary>
        /// Logs under the manager's type, so environment messages appear with the manager's.
        /// </summary>
        private static readonly ILogger Logger = LoggerHelper.GetLogger(typeof(WorkflowAgentManager));
        private bool _disposed;

        public WorkflowEnvironment(AppDomain domain, GenericConfiguration configuration, string xamlxLocation, Uri uri, Version workflowVersion, string serviceName)
        {
            Domain = domain;
            Configuration = configuration;
            XamlxLocation = xamlxLocation;
            WorkflowVersion = workflowVersion;
            Uri = uri;
            ServiceName = serviceName;
        }

        public AppDomain Domain { get; private set; }
        public Common.Activities.Hosting.WorkflowAgent WorkflowWrapper { get; set; }
        public GenericConfiguration Configuration { get; private set; }
        public string XamlxLocation { get; private set; }
        public Version WorkflowVersion { get; private set; }
        public string ServiceName { get; private set; }
        /// <summary>
        /// This stays null until a registration succeeds, and null makes unregistration a no-op.
        /// </summary>
        public Guid? AgentId { get; set; }
        public bool IsDisposed
        {
            get { return _disposed; }
        }
        public Uri Uri { get; private set; }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            // The agent is disposed before its AppDomain is unloaded, because the proxy points
            // into that domain.
            if (WorkflowWrapper != null)
            {
                try
                {
                    WorkflowWrapper.Dispose();
                }
                catch (CommunicationObjectFaultedException exception)
                {
                    Logger.LogWarnFormat("An exception was thrown when disposing workflow for '{0}': {1}", XamlxLocation, exception);
                }
                WorkflowWrapper = null;
            }
            // A domain that is already being unloaded is left alone and keeps its reference.
            if (Domain != null && !Domain.IsFinalizingForUnload())
            {
                try
                {
                    AppDomain.Unload(Domain);
                }
                catch (CannotUnloadAppDomainException exception)
                {
                    Logger.LogWarnFormat("Cannot unload AppDomain for workflow '{0}': {1}", XamlxLocation, exception);
                }
                Domain = null;
            }
            // Set only at the end: an exception other than the two caught ones leaves the flag
            // false, so a later call runs the steps again.
            _disposed = true;
        }
    }

#pragma warning restore 1591
}
