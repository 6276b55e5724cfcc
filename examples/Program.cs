/*
 * Maps the first command-line argument to one example method and passes the remaining arguments on
 * to it. The method's return value becomes the process exit code. An empty or unknown command
 * prints the sorted list of command names and exits with 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Security.Examples
{
    /// <summary>
    /// One short subcommand per library job: "Security.Examples.exe &lt;command&gt; [arguments]".
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Keys are compared with OrdinalIgnoreCase, so "FTA-Config" finds "fta-config". The
        /// collection initializer calls Add, so a duplicate key would throw as soon as the type is
        /// initialized, before Main runs.
        /// </summary>
        private static readonly Dictionary<string, Func<string[], int>> Commands =
            new Dictionary<string, Func<string[], int>>(StringComparer.OrdinalIgnoreCase)
            {
                { "serverbase", BaseExamples.ServerBase },
                { "wcfbehaviors", BaseExamples.WcfBehaviors },
                { "connectiontester", BaseExamples.ConnectionTester },
                { "clientlist", BaseExamples.ClientList },
                { "folderscan", BaseExamples.FolderScan },
                { "linq", BaseExamples.Linq },
                { "logging", BaseExamples.Logging },
                { "metadata", BaseExamples.Metadata },
                { "notifications", JobModelExamples.Notifications },
                { "job-xml", JobModelExamples.JobXml },
                { "job-convert", JobModelExamples.JobConvert },
                { "job-merge", JobModelExamples.JobMerge },
                { "job-properties", JobModelExamples.JobProperties },
                { "jobservice-session", JobServiceExamples.Session },
                { "jobservice-jobs", JobServiceExamples.Jobs },
                { "jobservice-properties", JobServiceExamples.Properties },
                { "jobservice-cache", JobServiceExamples.Cache },
                { "wf-source", WorkflowExamples.SourceInfo },
                { "wf-scanfolder", WorkflowExamples.ScanFolder },
                { "wf-referencing", WorkflowExamples.Referencing },
                { "users-admin", UserStoreExamples.Admin },
                { "users-allowed", UserStoreExamples.Allowed },
                { "users-profile", UserStoreExamples.Profile },
                { "users-show", UserStoreExamples.Show },
                { "um-provision", UserServerExamples.Provision },
                { "um-admin", UserServerExamples.Admin },
                { "um-auth", UserServerExamples.Auth },
                { "um-profile", UserServerExamples.Profile },
                { "linx-api", VideoServerExamples.LinxApi },
                { "linx-clip", VideoServerExamples.LinxClip },
                { "election", VideoServerExamples.Election },
                { "xserver-status", VideoServerExamples.XServerStatus },
                { "xserver-reserve", VideoServerExamples.XServerReserve },
                { "xserver-find", VideoServerExamples.XServerFind },
                { "xserver-resolve", VideoServerExamples.XServerResolve },
                { "config-admin", ConfigurationExamples.Admin },
                { "config-notify", ConfigurationExamples.Notify },
                { "fta-config", ProcessorExamples.FtaConfig },
                { "fta-transfer", ProcessorExamples.FtaTransfer },
                { "reporter", GatewayExamples.Reporter },
                { "listener", GatewayExamples.Listener },
            };

        public static int Main(string[] args)
        {
            Func<string[], int> command;
            // Both the no-argument case and an unrecognized name end here, and neither runs any
            // handler.
            if (args.Length == 0 || !Commands.TryGetValue(args[0], out command))
            {
                Console.WriteLine("Commands: " + string.Join(", ", Commands.Keys.OrderBy(k => k)));
                return 1;
            }
            // Skip(1) drops the command name, so each handler sees its own arguments from index 0.
            // For example, "fta-config nick grp" passes ["nick", "grp"].
            return command(args.Skip(1).ToArray());
        }
    }
}
