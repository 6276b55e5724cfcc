using System;
using System.AddIn;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.ServiceModel.Configuration;
using Advise.JobNotification;
using Gateway.Host;
using Gateway.Reporting.AddInViews;
using ProjectBase.Tools.Logging;
using Stubs.Servers.NotificationCenter;

namespace Security.Examples
{
    /// <summary>
    /// Gateway add-ins (006, 026, 028): each command does the gateway host's part, creating the
    /// add-in class, handing it logger and dictionary views, calling Initialize, then its calls.
    /// </summary>
    public static class GatewayExamples
    {
        private class ConsoleLogger : Logger
        {
            protected override void WriteToLog(LogEntry entry)
            {
                Console.Error.WriteLine("[{0}] {1}", entry.Severity, entry.Message);
            }
        }

        /// <summary>
        /// reporter INFOFILE [AGENT]: INFOFILE holds the report's key=value lines ('#' starts a
        /// comment). The Notification Center stand-in runs at the address of the
        /// "notificationCenterEndpoint" client endpoint (App.config); what it received is printed
        /// and parsed as a job notification.
        /// </summary>
        public static int Reporter(string[] args)
        {
            var info = ReadPairs(args[0]);
            var agent = args.Length > 1 ? args[1] : "ScanFolderAgent";
            using (var center = new NotificationCenterServer(EndpointAddress("notificationCenterEndpoint")))
            {
                var reporter = (IReporterView)CreateAddIn("Advise.WFG.Plugin.Reporting.Reporter");
                Console.WriteLine("Add-in {0} ({1}): {2}", reporter.Name, reporter.GetType().Name, reporter.Description);
                reporter.Initialize(new LoggerFactoryView(Console.Error), new DictionaryView(new Dictionary<string, string>()));
                reporter.Report(agent, new DictionaryView(info));

                foreach (var notification in center.Notifications)
                {
                    Console.WriteLine("Notification Center received '{0}', key '{1}', from '{2}':", notification.Name, notification.Key, notification.Sender);
                    foreach (var entry in notification.Entries)
                    {
                        Console.WriteLine("  {0} = {1}", entry.Key, entry.Value);
                    }
                    var job = new JobInfo(notification.Entries, new ConsoleLogger());
                    Console.WriteLine("Read as a job notification: job {0}, state {1}, status {2}, {3}% done, step {4}/{5}, started {6}",
                        job.AdviseJobId, job.State, job.StatusCode, job.PercentCompleted, job.CurrentStep, job.TotalStep, job.StartTime);
                    foreach (var target in job.Targets)
                    {
                        Console.WriteLine("  Target {0}: {1} -> {2}, {3}% done, status {4} {5}",
                            target.ID, target.State, target.Destination, target.PercentCompleted, target.StatusCode, target.StatusExtraInfo);
                    }
                }

                try
                {
                    reporter.Initialize(new LoggerFactoryView(Console.Error), new DictionaryView(new Dictionary<string, string>()));
                }
                catch (InvalidOperationException e)
                {
                    Console.WriteLine("Second Initialize refused: {0}", e.Message);
                }
                ((IDisposable)reporter).Dispose();
            }
            return 0;
        }

        /// <summary>
        /// The host's way to load an add-in: the class of the Security assembly whose [AddIn]
        /// attribute has the name, created by its parameterless constructor.
        /// </summary>
        private static object CreateAddIn(string name)
        {
            var type = typeof(Advise.WFG.Plugin.Common.LoggerAdapter).Assembly.GetTypes()
                .Single(t => t.GetCustomAttributes(typeof(AddInAttribute), false).Cast<AddInAttribute>().Any(a => a.Name == name));
            return Activator.CreateInstance(type);
        }

        private static Uri EndpointAddress(string name)
        {
            var client = (ClientSection)ConfigurationManager.GetSection("system.serviceModel/client");
            return client.Endpoints.Cast<ChannelEndpointElement>().Single(e => e.Name == name).Address;
        }

        private static Dictionary<string, string> ReadPairs(string path)
        {
            return File.ReadAllLines(path).Where(l => l.Contains("=") && !l.TrimStart().StartsWith("#"))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')).Trim(), l => l.Substring(l.IndexOf('=') + 1).Trim());
        }
    }
}
