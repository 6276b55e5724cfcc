/*
 * Runs two gateway add-ins the way the gateway host would, against local notification and job
 * servers. Reporter sends one report through the reporting add-in and prints what the notification
 * server received, parsed as a job notification. Listener submits two transfer jobs, registers
 * workflows with the listening add-in, then changes the jobs' states on the job server and prints
 * the callbacks. ReadPairs turns key=value files into the dictionaries used for settings, accounts
 * and report info. CreateAddIn finds an add-in class by its [AddIn] name, and ShowObservers asks
 * the job server which observers are registered.
 */
using System;
using System.AddIn;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.ServiceModel.Configuration;
using System.Threading;
using Advise.JobNotification;
using Advise.Jobs;
using Advise.Jobs.InternalClient;
using Advise.Jobs.Jobs;
using Advise.Jobs.Transfer;
using Advise.WFG.ListeningModule.Impl;
using Gateway.Host;
using Gateway.Listening.AddInViews;
using Gateway.Plugin.Common.AddInViews;
using Gateway.Reporting.AddInViews;
using ProjectBase.Utils;
using Stubs.Servers.JobService;
using Stubs.Servers.NotificationCenter;

namespace Security.Examples
{
    /// <summary>
    /// Gateway add-ins (006, 026, 028): each command does the gateway host's part, creating the
    /// add-in class, handing it logger and dictionary views, calling Initialize, then its calls.
    /// </summary>
    public static class GatewayExamples
    {
        /// <summary>
        /// reporter INFOFILE [AGENT]: INFOFILE holds the report's key=value lines ('#' starts a
        /// comment). The Notification Center stand-in runs at the address of the
        /// "notificationCenterEndpoint" client endpoint (App.config); what it received is printed
        /// and parsed as a job notification.
        /// </summary>
        public static int Reporter(string[] args)
        {
            // INFOFILE is required: with no arguments, args[0] throws IndexOutOfRangeException.
            var info = ReadPairs(args[0]);
            var agent = args.Length > 1 ? args[1] : "ScanFolderAgent";
            // The server outlives the add-in: it is disposed only after the reporter has been
            // disposed inside this block.
            using (var center = new NotificationCenterServer(EndpointAddress("notificationCenterEndpoint")))
            {
                var reporter = (IReporterView)CreateAddIn("Advise.WFG.Plugin.Reporting.Reporter");
                Console.WriteLine("Add-in {0} ({1}): {2}", reporter.Name, reporter.GetType().Name, reporter.Description);
                // Initialize gets an empty settings dictionary; all the report data goes through
                // Report's dictionary instead.
                reporter.Initialize(new LoggerFactoryView(Console.Error), new DictionaryView(new Dictionary<string, string>()));
                reporter.Report(agent, new DictionaryView(info));

                // Read after Report returns, so only the notifications the server holds by then
                // are printed.
                foreach (var notification in center.Notifications)
                {
                    Console.WriteLine("Notification Center received '{0}', key '{1}', from '{2}':", notification.Name, notification.Key, notification.Sender);
                    foreach (var entry in notification.Entries)
                    {
                        Console.WriteLine("  {0} = {1}", entry.Key, entry.Value);
                    }
                    var job = new JobInfo(notification.Entries, new JobModelExamples.ConsoleLogger());
                    Console.WriteLine("Read as a job notification: job {0}, state {1}, status {2}, {3}% done, step {4}/{5}, started {6}",
                        job.AdviseJobId, job.State, job.StatusCode, job.PercentCompleted, job.CurrentStep, job.TotalStep, job.StartTime);
                    foreach (var target in job.Targets)
                    {
                        Console.WriteLine("  Target {0}: {1} -> {2}, {3}% done, status {4} {5}",
                            target.ID, target.State, target.Destination, target.PercentCompleted, target.StatusCode, target.StatusExtraInfo);
                    }
                }

                // Only InvalidOperationException is caught here; a second Initialize that throws
                // any other exception ends the command.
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
        /// listener SETTINGS ACCOUNTS WFUSER JOBFILE AWAITED STATE[:CODE]...: the job-server
        /// stand-in runs at SETTINGS' XsquareServiceUri with the ACCOUNTS (user=password lines).
        /// WFUSER submits the TransferJob of JOBFILE twice; the listener add-in is initialized
        /// with SETTINGS, and workflows register: one for the first job's current state (called at
        /// once), one for its AWAITED state, one for the second job's AWAITED state that it
        /// unregisters, one for an unknown job. Both jobs then go through the STATEs (a numeric
        /// status CODE optional), as the job processors would report them.
        /// </summary>
        public static int Listener(string[] args)
        {
            // Arguments by position: 0 settings file, 1 accounts file, 2 workflow user, 3 job
            // file, 4 awaited state, 5 and on the state steps.
            var settings = ReadPairs(args[0]);
            var accounts = ReadPairs(args[1]);
            string workflowUser = args[2], awaited = args[4];
            using (var server = new JobServer(new Uri(settings["XsquareServiceUri"]), accounts))
            {
                string token;
                long first, second;
                // The workflow user's password is looked up in the accounts file; a user missing
                // there throws KeyNotFoundException.
                using (var client = new AdviseJobServiceFactory().CreateClientAndAuthenticateIfNeeded(settings["XsquareServiceUri"], null, workflowUser, accounts[workflowUser], out token))
                {
                    // The cast on the next line throws InvalidCastException when the file's root
                    // job is not a TransferJob.
                    var job = new XmlHelper<Job>(null, new Type[0]).Deserialize(File.ReadAllText(args[3]));
                    // Submitting the same job twice gives two job ids, first and second, which
                    // receive the same state steps later.
                    first = client.Transfer((TransferJob)job, Guid.Empty, 0);
                    second = client.Transfer((TransferJob)job, Guid.Empty, 0);
                    Console.WriteLine("{0} submitted jobs {1} and {2}: {3}", workflowUser, first, second, client.GetJobById(first).JobState.Value);
                }

                var listener = (IListenerView)CreateAddIn("Advise.WFG.ListeningModule.Impl.Listener");
                Console.WriteLine("Add-in {0} ({1}): {2}", listener.Name, listener.GetType().Name, listener.Description);
                listener.Initialize(new LoggerFactoryView(Console.Error), new DictionaryView(settings));
                // Shows the observers present right after Initialize, to compare with the list
                // printed after Dispose.
                ShowObservers(settings, accounts, "after Initialize");

                // Callbacks may come from other threads; the blocking collection lets Show wait
                // for them with a timeout.
                var calls = new BlockingCollection<string>();
                // Each registration's criteria are the JobId and JobState entries; its callback
                // records every result entry as key=value and returns true.
                Func<string, long, string, IEventView> register = (key, jobId, state) =>
                {
                    var evt = new EventView(new DictionaryView(new Dictionary<string, string> { { "JobId", jobId.ToString() }, { "JobState", state } }),
                        result =>
                        {
                            calls.Add(string.Format("{0} called back: {1}", key, string.Join(", ", result.Keys.Select(k =>
                            {
                                string value;
                                // When the key is missing, TryGetValue leaves value null, and the
                                // entry prints as "key=".
                                result.TryGetValue(k, out value);
                                return k + "=" + value;
                            }))));
                            return true;
                        });
                    // A refused registration is only printed, and the event is still returned to
                    // the caller.
                    try
                    {
                        listener.RegisterEvent(key, evt);
                        Console.WriteLine("{0} waits for job {1} to be {2}", key, jobId, state);
                    }
                    catch (InvalidCriteriaException e)
                    {
                        Console.WriteLine("{0} refused for job {1}: {2} ({3})", key, jobId, e.Message, e.GetType().Name);
                    }
                    return evt;
                };
                register("wf-now", first, "Scheduled");
                // Waits for the single callback of wf-now, because the first job should already be
                // in the Scheduled state.
                Show(calls, 1);
                register("wf-wait", first, awaited);
                var gone = register("wf-gone", second, awaited);
                // Unregisters with the same key and event object used for the registration.
                listener.UnRegisterEvent("wf-gone", gone);
                Console.WriteLine("wf-gone unregistered");
                // Job id 999999 is meant to be a job the server does not know.
                register("wf-unknown", 999999, awaited);

                foreach (var step in args.Skip(5))
                {
                    // For "Failed:42", the state is "Failed" and the status has internalCode "42"
                    // and Brief "status 42". A step with no colon sends a null status, and parts
                    // after a second colon are ignored.
                    var parts = step.Split(':');
                    var status = parts.Length > 1 ? new StatusType { internalCode = parts[1], Brief = "status " + parts[1] } : null;
                    server.SetJobState(first, parts[0], status);
                    server.SetJobState(second, parts[0], status);
                    Console.WriteLine("Jobs {0} and {1} are now {2}", first, second, step);
                }
                // Waits up to 10 s for the wf-wait callback.
                Show(calls, 1);
                // The extra second lets late callbacks arrive; string.Join below lists them
                // without removing them.
                Thread.Sleep(1000);
                Console.WriteLine(calls.Count == 0 ? "No other workflow was called back" : "Also: " + string.Join("; ", calls));

                listener.Dispose();
                // Compares the observers with the list printed after Initialize, to show what
                // Dispose left registered.
                ShowObservers(settings, accounts, "after Dispose");
            }
            return 0;
        }

        /// <summary>
        /// Takes exactly count callbacks, waiting up to 10 s for each and printing a placeholder on
        /// a timeout.
        /// </summary>
        private static void Show(BlockingCollection<string> calls, int count)
        {
            string call;
            for (int i = 0; i < count; i++)
            {
                Console.WriteLine(calls.TryTake(out call, 10000) ? call : "(no call back within 10 s)");
            }
        }

        private static void ShowObservers(Dictionary<string, string> settings, Dictionary<string, string> accounts, string when)
        {
            // Logs in as the settings' XsquareUsername, with that user's password from the
            // accounts file.
            string token, user = settings["XsquareUsername"];
            using (var client = new AdviseJobServiceFactory().CreateClientAndAuthenticateIfNeeded(settings["XsquareServiceUri"], null, user, accounts[user], out token))
            {
                var observers = client.GetObservers();
                // Groups observers by address, so an address with two initiators prints as
                // "address for A B".
                Console.WriteLine("Observers of the job server {0}: {1}", when, observers.Length == 0 ? "none" : string.Join(" ",
                    observers.GroupBy(o => o.Address).Select(g => g.Key + " for " + string.Join(" ", g.Select(o => o.JobInitiator)))));
            }
        }

        /// <summary>
        /// The host's way to load an add-in: the class of the Security assembly whose [AddIn]
        /// attribute has the name, created by its parameterless constructor.
        /// </summary>
        private static object CreateAddIn(string name)
        {
            // Searches the assembly that holds LoggerAdapter. Single throws when no class, or more
            // than one class, carries an [AddIn] with this name.
            var type = typeof(Advise.WFG.Plugin.Common.LoggerAdapter).Assembly.GetTypes()
                .Single(t => t.GetCustomAttributes(typeof(AddInAttribute), false).Cast<AddInAttribute>().Any(a => a.Name == name));
            return Activator.CreateInstance(type);
        }

        private static Uri EndpointAddress(string name)
        {
            // Reads the client endpoints from the configuration file; Single throws when the name
            // is missing or appears twice.
            var client = (ClientSection)ConfigurationManager.GetSection("system.serviceModel/client");
            return client.Endpoints.Cast<ChannelEndpointElement>().Single(e => e.Name == name).Address;
        }

        /// <summary>The key=value lines of the file ('#' starts a comment), trimmed.</summary>
        internal static Dictionary<string, string> ReadPairs(string path)
        {
            // Splits at the first '=', so "a = b=c" gives key "a" and value "b=c". Lines without
            // '=' are skipped, including blank ones. A duplicate key makes ToDictionary throw
            // ArgumentException.
            return File.ReadAllLines(path).Where(l => l.Contains("=") && !l.TrimStart().StartsWith("#"))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')).Trim(), l => l.Substring(l.IndexOf('=') + 1).Trim());
        }
    }
}
