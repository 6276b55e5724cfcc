/*
 * Checks that a workflow agent manager discovers packs copied into a temporary folder, hosts each
 * pack in its own AppDomain and registers it with a GatewayServer. The constructor gives every
 * test a fresh folder holding an empty config file. Dispose shuts down any gateway the test
 * started and deletes that folder. Tests build managers through CreateManager and copy sample
 * packs in with CopyPacks. Registration happens in the background, so tests poll the gateway's
 * Agents through WaitFor instead of reading it right after Start.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Threading;
using Gateway.RegistrationService.Model;
using Stubs.Servers.Gateway;
using Workflow.Hosting;
using Xunit;

namespace Security.Tests.WorkflowHost
{
    /// <summary>
    /// The workflow host over copies of the sample packs (Ingest 1.2.0.0, Archive 2.0.0.0), with the
    /// gateway stand-in on 127.0.0.1:18711 and agents under http://127.0.0.1:18710/.
    /// </summary>
    public class WorkflowAgentManagerTests : IDisposable
    {
        private static readonly Uri RootUri = new Uri("http://127.0.0.1:18710/");
        private static readonly Uri GatewayUri = new Uri("http://127.0.0.1:18711/");

        /// <summary>
        /// The Guid in "N" format is 32 hex digits with no hyphens, so every test instance gets its
        /// own folder and leftovers from earlier runs cannot collide with it.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "WorkflowHostTests-" + Guid.NewGuid().ToString("N"));
        private readonly string _configFile;
        /// <summary>
        /// Only tests that need a gateway assign this, so it stays null elsewhere and Dispose
        /// checks it first.
        /// </summary>
        private GatewayServer _gateway;

        public WorkflowAgentManagerTests()
        {
            Directory.CreateDirectory(_folder);
            _configFile = Path.Combine(_folder, "host.config");
            // Every manager receives this minimal configuration document as its config file.
            File.WriteAllText(_configFile, "<configuration />");
        }

        public void Dispose()
        {
            if (_gateway != null)
            {
                _gateway.Dispose();
            }
            // The delete is recursive, so it also removes the copied packs; by this point the
            // tests have already disposed their managers.
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void TwoPacksAreHostedInTheirOwnDomainsAndRegistered()
        {
            _gateway = new GatewayServer(GatewayUri);
            using (var manager = CreateManager(CopyPacks("Ingest", "Archive"), false))
            {
                manager.Start();

                WaitFor(() => _gateway.Agents.Count == 2);
                // Agents are ordered by name so the comparison does not depend on registration
                // order.
                var agents = _gateway.Agents.Values.OrderBy(a => a.Name).Select(a => a.Name + " " + a.Version + " " + a.RootUrl);
                Assert.Equal(new[]
                    {
                        "Archive 2.0.0.0 http://127.0.0.1:18710/WorkflowAgents/Archive",
                        "Ingest 1.2.0.0 http://127.0.0.1:18710/WorkflowAgents/Ingest"
                    }, agents);
                Assert.Equal(new[] { "Archive", "Ingest" }, manager.WorkflowEnvironments.Select(e => e.Domain.FriendlyName).OrderBy(n => n));
                // The pack assembly must never be loaded into the test's own domain, which shows
                // the packs run only in their separate domains.
                Assert.DoesNotContain(AppDomain.CurrentDomain.GetAssemblies(), a => a.GetName().Name == "SamplePack");
            }
        }

        [Fact]
        public void TwoPacksWithOneNameStopTheLoad()
        {
            _gateway = new GatewayServer(GatewayUri);
            var packs = CopyPacks("Ingest", "Archive");
            // The copied folder holds identical content, so two packs declare the name 'Ingest'.
            CopyFolder(Path.Combine(packs, "Ingest"), Path.Combine(packs, "Ingest2"));
            using (var manager = CreateManager(packs, false))
            {
                var exception = Assert.Throws<InvalidOperationException>(() => manager.Start());

                Assert.StartsWith("There is more than one workflow with the name 'Ingest'", exception.Message);
                // A failed Start must leave no environments behind.
                Assert.Empty(manager.WorkflowEnvironments);
            }
        }

        [Fact]
        public void AMissingPacksFolderLoadsNothing()
        {
            // This path is never created.
            using (var manager = CreateManager(Path.Combine(_folder, "missing"), false))
            {
                manager.Start();

                Assert.Empty(manager.WorkflowEnvironments);
            }
        }

        [Fact]
        public void APackWithoutIdentityIsRefusedUnlessTheIdentityIsGenerated()
        {
            _gateway = new GatewayServer(GatewayUri);
            var packs = CopyPacks("Archive");
            var xamlx = Path.Combine(packs, "Archive", "Archive.xamlx");
            var text = File.ReadAllText(xamlx);
            // Cuts out everything from the DefinitionIdentity start tag up to, but not including,
            // "<s:Greet". If either marker were missing, IndexOf would return -1 and Remove would
            // throw.
            File.WriteAllText(xamlx, text.Remove(text.IndexOf("<WorkflowService.DefinitionIdentity>"), text.IndexOf("<s:Greet") - text.IndexOf("<WorkflowService.DefinitionIdentity>")));

            using (var manager = CreateManager(packs, false))
            {
                Assert.Contains("has no workflow identity", Assert.Throws<InvalidOperationException>(() => manager.Start()).Message);
            }
            // With identities generated, the pack registers as version 1.0.0.0.
            using (var manager = CreateManager(packs, true))
            {
                manager.Start();

                WaitFor(() => _gateway.Agents.Count == 1);
                Assert.Equal("Archive 1.0.0.0", _gateway.Agents.Values.Select(a => a.Name + " " + a.Version).Single());
            }
        }

        [Fact]
        public void RegistrationIsRetriedUntilTheGatewayAnswers()
        {
            using (var manager = CreateManager(CopyPacks("Archive"), false))
            {
                manager.Start();
                // For half a second no gateway is listening, so the first registration attempts
                // fail and must be retried.
                Thread.Sleep(500);
                _gateway = new GatewayServer(GatewayUri);

                WaitFor(() => _gateway.Agents.Count == 1);
            }
        }

        [Fact]
        public void AStopRightAfterTheStartLeavesNoRegistration()
        {
            _gateway = new GatewayServer(GatewayUri);
            using (var manager = CreateManager(CopyPacks("Ingest", "Archive"), false))
            {
                // Disposing straight after Start must cancel or undo any registration.
                manager.Start();
            }

            Assert.Empty(_gateway.Agents);
        }

        [Fact]
        public void AFaultedAgentIsStartedAgainAndStopReleasesEveryAgent()
        {
            _gateway = new GatewayServer(GatewayUri);
            var packs = CopyPacks("Ingest", "Archive");
            // No using block here, because the test disposes the manager partway through and then
            // checks the results.
            var manager = CreateManager(packs, false);
            manager.Start();
            // AgentId becomes non-null once the gateway has accepted that environment's
            // registration.
            WaitFor(() => manager.WorkflowEnvironments.All(e => e.AgentId != null));
            var faulted = manager.WorkflowEnvironments.Single(e => e.ServiceName == "Ingest");
            // The domain is captured now because a restart replaces the environment and its
            // domain.
            var faultedDomain = faulted.Domain;
            var domains = manager.WorkflowEnvironments.Select(e => e.Domain).ToList();

            // The host stand-in faults when its xamlx changes; the agent reports it.
            File.SetLastWriteTime(Path.Combine(packs, "Ingest", "Ingest.xamlx"), DateTime.Now);

            // The old id being gone while the count is back at 2 shows the restarted agent
            // registered under a new id.
            WaitFor(() => _gateway.Agents.Count == 2 && !_gateway.Agents.ContainsKey(faulted.AgentId.Value));
            AssertUnloaded(faultedDomain);
            Assert.Equal(new[] { "Archive", "Ingest" }, _gateway.Agents.Values.Select(a => a.Name).OrderBy(n => n));

            // The replacement Ingest domain is added, so all three domains must be unloaded after
            // Dispose.
            domains.Add(manager.WorkflowEnvironments.Single(e => e.ServiceName == "Ingest").Domain);
            manager.Dispose();

            Assert.Empty(_gateway.Agents);
            Assert.All(domains, AssertUnloaded);
        }

        private WorkflowAgentManager CreateManager(string packs, bool generateMissingWorkflowIdentity)
        {
            return new WorkflowAgentManager(new DirectoryWorkflowAgentDiscoverer(packs), RootUri, GatewayUri,
                new GatewayService(GatewayUri), _configFile, generateMissingWorkflowIdentity);
        }

        private string CopyPacks(params string[] names)
        {
            var packs = Path.Combine(_folder, "packs");
            foreach (var name in names)
            {
                // Sample packs are read from a WorkflowHost/packs folder under the test output
                // directory.
                CopyFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WorkflowHost", "packs", name), Path.Combine(packs, name));
            }
            return packs;
        }

        private static void CopyFolder(string from, string to)
        {
            // Only top-level files are copied, not subfolders, and File.Copy throws if a target
            // file already exists.
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
        }

        /// <summary>
        /// Reached from xunit's own AppDomain, an unloaded domain's object is a proxy that no longer
        /// has a server.
        /// </summary>
        private static void AssertUnloaded(AppDomain domain)
        {
            var exception = Record.Exception(() => domain.FriendlyName);
            // Either exception counts as unloaded; if the read succeeds, exception is null and the
            // check fails.
            Assert.True(exception is AppDomainUnloadedException || exception is RemotingException, "Still loaded.");
        }

        private static void WaitFor(Func<bool> condition)
        {
            // The deadline is 15 seconds with a check every 100 ms, about 150 polls. A condition
            // that already holds passes before any sleep.
            var end = DateTime.Now.AddSeconds(15);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "Timed out.");
                Thread.Sleep(100);
            }
        }
    }
}
