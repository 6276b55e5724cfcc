/*
 * Hosts workflow agents discovered in a packs folder, taken from the first argument or else the
 * PacksFolder setting, against a gateway server run in-process. A background reader thread and the
 * Ctrl+C handler both set one event. The main loop polls that event every 500 ms and prints the
 * gateway's agent list only when its text changes. The final report is taken after the manager is
 * disposed but while the gateway still runs.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Threading;
using Stubs.Servers.Gateway;
using Workflow.Hosting;

namespace WorkflowHost
{
    /// <summary>
    /// Hosts the workflow packs of a folder: "WorkflowHost.exe [packs folder]". Stops on Enter,
    /// Ctrl+C or the end of the input.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var packsFolder = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["PacksFolder"];
            var rootUri = new Uri(ConfigurationManager.AppSettings["RootUri"]);
            var gatewayUri = new Uri(ConfigurationManager.AppSettings["GatewayUri"]);

            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };
            new Thread(() =>
                {
                    // Read returns a character on Enter or -1 at end of input; either way the
                    // event is set, so closed input stops the host at once.
                    Console.In.Read();
                    stop.Set();
                }) { IsBackground = true }.Start();

            // The gateway is a host program that is not rebuilt: its stand-in runs here.
            using (var gateway = new GatewayServer(gatewayUri))
            {
                try
                {
                    using (var manager = new WorkflowAgentManager(new DirectoryWorkflowAgentDiscoverer(packsFolder), rootUri, gatewayUri))
                    {
                        manager.Start();
                        Console.WriteLine("Workflow host started on '{0}'. Enter or Ctrl+C stops it.", packsFolder);
                        string registrations = null;
                        // The list is described once before the first wait, and registrations
                        // starts as null, so the first list always prints.
                        do
                        {
                            var now = Describe(gateway);
                            if (now != registrations)
                            {
                                Console.WriteLine(now);
                                registrations = now;
                            }
                        }
                        while (!stop.Wait(500));
                    }
                }
                catch (InvalidOperationException exception)
                {
                    Console.Error.WriteLine(exception.Message);
                    return 1;
                }
                Console.WriteLine("Workflow host stopped. " + Describe(gateway));
            }
            return 0;
        }

        private static string Describe(GatewayServer gateway)
        {
            // Ordering by agent name keeps the text stable between polls, so only real
            // registration changes are printed.
            var agents = gateway.Agents.OrderBy(a => a.Value.Name)
                .Select(a => string.Format("  {0} {1} at {2} (id {3})", a.Value.Name, a.Value.Version, a.Value.RootUrl, a.Key));
            return "Agents registered at the gateway:" + string.Concat(agents.Select(a => Environment.NewLine + a));
        }
    }
}
