/*
 * Runs the job service client against a JobServer started for each subcommand from a port and an
 * accounts file, printing each outcome. Every subcommand builds its address with Uri, starts the
 * server with StartServer and disposes it at the end. Sign-in goes through
 * CreateClientAndAuthenticateIfNeeded, which hands back the token in use through an out parameter.
 * Session shows when that call keeps or replaces a token; Jobs submits job files through Submit
 * and pages through cached jobs with a filter from ParseFilter; Properties covers job properties
 * and observers; Cache signs in through AdviseJobServiceFactoryWithCache. ReadJob deserializes job
 * files, passing extra job types to the serializer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Advise.Jobs;
using Advise.Jobs.InternalClient;
using Advise.Jobs.Interfaces;
using Advise.Jobs.Jobs;
using Advise.Jobs.Transfer;
using ProjectBase.Utils;
using Stubs.Servers.JobService;
using WCF.Expression.Model;
using Expression = WCF.Expression.Model.Expression;

namespace Security.Examples
{
    /// <summary>
    /// Subcommands for the job service client (010). Each starts the job-server stand-in on
    /// http://127.0.0.1:PORT/AdvISEJobService/ with the accounts of ACCOUNTS (user=password lines).
    /// </summary>
    public static class JobServiceExamples
    {
        /// <summary>
        /// jobservice-session PORT ACCOUNTS USER PASSWORD: sessions through
        /// AdviseJobServiceFactory.CreateClientAndAuthenticateIfNeeded with no token, a valid one, a
        /// logged-out one, one with under 30 s left and an expired one.
        /// </summary>
        public static int Session(string[] args)
        {
            using (var server = StartServer(args))
            {
                var factory = new AdviseJobServiceFactory();
                string uri = Uri(args), user = args[2], password = args[3];
                // Show returns the token the factory settled on, and each step passes it to the
                // next, so the steps follow one session: first sign-in, reuse, then reuse after a
                // logout.
                string token = Show(factory, uri, null, user, password, "no token");
                token = Show(factory, uri, token, user, password, "the same token");
                // Logs the token out through a plain client, so the next step offers the factory a
                // logged-out token.
                using (var client = factory.CreateClient(uri, token))
                {
                    client.Logout(null);
                }
                token = Show(factory, uri, token, user, password, "a logged-out token");

                // Shortens the server's session lifetime before a fresh sign-in with a null token,
                // so the next token is a short one.
                server.SessionLifetime = TimeSpan.FromSeconds(2);
                token = Show(factory, uri, null, user, password, "no token, server sessions of 2 s");
                token = Show(factory, uri, token, user, password, "that token (under 30 s left)");
                // 2.5 s outlasts the 2 s lifetime; the lifetime is set back to 30 minutes before
                // the last step so that any new sign-in there gets a long session.
                Thread.Sleep(2500);
                server.SessionLifetime = TimeSpan.FromMinutes(30);
                Show(factory, uri, token, user, password, "that token 2.5 s later (expired)");
            }
            return 0;
        }

        /// <summary>
        /// Creates a client from the token and credentials, prints whether the factory kept the
        /// given token or issued another, whether the client's own Token matches the returned one,
        /// and the remaining session time, then disposes the client and returns the token. The
        /// label is left-aligned in 36 characters, and the cast requires the factory to return a
        /// Client.
        /// </summary>
        private static string Show(AdviseJobServiceFactory factory, string uri, string token, string user, string password, string what)
        {
            string newToken;
            using (var client = (Client)factory.CreateClientAndAuthenticateIfNeeded(uri, token, user, password, out newToken))
            {
                Console.WriteLine("{0,-36} -> {1} {2}, client token {3}, {4} s left", what + ":",
                    newToken == token ? "kept" : "new token", newToken, client.Token == newToken ? "the same" : client.Token,
                    client.GetRemainingSessionTime());
            }
            return newToken;
        }

        /// <summary>
        /// jobservice-jobs PORT ACCOUNTS USER PASSWORD FILTER ORDER PAGESIZE JOBFILE...: submits the
        /// V2 jobs of the files (TransferJob, GrabJob, DeleteMediaJob, ...), reads each back by id,
        /// lists the running jobs and the cached jobs page by page (FILTER "Column=value",
        /// "Column!=value" or "Column~part"; ORDER "Column[:desc],..."; columns ID, Type,
        /// Initiator, State, Submitted), then cancels the first job.
        /// </summary>
        public static int Jobs(string[] args)
        {
            // The server is needed only while the block runs, so no reference to it is kept.
            using (StartServer(args))
            {
                string token;
                using (var client = new AdviseJobServiceFactory().CreateClientAndAuthenticateIfNeeded(Uri(args), null, args[2], args[3], out token))
                {
                    var ids = new List<long>();
                    // Job files start at the eighth argument; each is read and submitted according
                    // to its runtime type.
                    foreach (string file in args.Skip(7))
                    {
                        var job = ReadJob(file);
                        // The server's refusal of a job arrives as FaultException<StatusType>; it
                        // is printed, no id is recorded, and the remaining files are still
                        // submitted.
                        try
                        {
                            ids.Add(Submit(client, job));
                            Console.WriteLine("Submitted {0} '{1}' from {2}: job {3}", job.GetType().Name, job.id, Path.GetFileName(file), ids.Last());
                        }
                        catch (FaultException<StatusType> e)
                        {
                            Console.WriteLine("Refused {0} '{1}' from {2}: {3} {4}", job.GetType().Name, job.id, Path.GetFileName(file), e.Detail.internalCode, e.Detail.Brief);
                        }
                    }
                    foreach (long id in ids)
                    {
                        Console.WriteLine("  by id: " + Describe(client.GetJobById(id)));
                    }
                    Console.WriteLine("Running jobs of {0}: {1}", args[2], string.Join(", ", client.GetRunningJobs(args[2]).Select(j => j.ID)));

                    var filter = ParseFilter(args[4]);
                    // "State:desc,ID" sorts by State descending, then ID ascending; only a ":desc"
                    // suffix makes a column descending, and the column name is the text before the
                    // first ':'.
                    var order = args[5].Split(',').Select(o => new SortExpression { Property = o.Split(':')[0], Descending = o.EndsWith(":desc") }).ToArray();
                    // With a page size of 0 the loop below stops only when TotalCount is 0.
                    int pageSize = int.Parse(args[6]);
                    for (int page = 0; ; page++)
                    {
                        var report = client.GetCachedJobs(filter, order, pageSize, page);
                        Console.WriteLine("Cached jobs {0} by {1}, page {2} ({3} in all): {4}", args[4], args[5], page, report.TotalCount,
                            string.Join(", ", report.Jobs.Select(j => j.ID)));
                        // Pages are numbered from 0, and the loop stops once the pages fetched
                        // cover TotalCount: 7 jobs in pages of 3 give pages 0, 1 and 2, because
                        // 3*3 = 9 >= 7. Page 0 is always fetched and printed, even when there are
                        // no jobs.
                        if ((page + 1) * pageSize >= report.TotalCount)
                        {
                            break;
                        }
                    }

                    // Cancels the first submitted job with a CancelJob that names it; Cancel
                    // returns an id of its own, and the first job is read back to show its state
                    // afterwards.
                    if (ids.Count > 0)
                    {
                        long cancel = client.Cancel(new CancelJob { RelatedJobId = ids[0] });
                        Console.WriteLine("Cancelled job {0} with job {1}: {2}", ids[0], cancel, Describe(client.GetJobById(ids[0])));
                        Console.WriteLine("Running jobs now: " + string.Join(", ", client.GetRunningJobs("").Select(j => j.ID)));
                        // Lists finished jobs for the hour up to now, in local time.
                        Console.WriteLine("Finished in the last hour: " + string.Join(", ",
                            client.GetFinishedJobs(args[2], DateTime.Now.AddHours(-1), DateTime.Now).Select(j => j.ID)));
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Picks the service call that matches the runtime type: Transfer, Grab and TransferFile
        /// also take Guid.Empty and 0, the next four take 0, and Update and Retry take the job
        /// alone. Any other type is cast to CancelJob, so an unknown job type throws
        /// InvalidCastException.
        /// </summary>
        private static long Submit(IAdvISEJobService client, Job job)
        {
            if (job is TransferJob) return client.Transfer((TransferJob)job, Guid.Empty, 0);
            if (job is GrabJob) return client.Grab((GrabJob)job, Guid.Empty, 0);
            if (job is TransferFileJob) return client.TransferFile((TransferFileJob)job, Guid.Empty, 0);
            if (job is DeleteMediaJob) return client.DeleteMedia((DeleteMediaJob)job, 0);
            if (job is MoveFileJob) return client.MoveFile((MoveFileJob)job, 0);
            if (job is CreateMetadataJob) return client.CreateMetadata((CreateMetadataJob)job, 0);
            if (job is ReferenceJob) return client.Reference((ReferenceJob)job, 0);
            if (job is UpdateJob) return client.Update((UpdateJob)job);
            if (job is RetryJob) return client.Retry((RetryJob)job);
            return client.Cancel((CancelJob)job);
        }

        /// <summary>
        /// Tries "!=" before "=" so that "State!=Done" is not read as column "State!" equal to
        /// "Done"; the first operator found past position 0 wins and splits at its first
        /// occurrence, so "Initiator~adm" gives Contains with property "Initiator" and value "adm".
        /// A filter with no operator, or one that starts with its operator, throws
        /// ArgumentException.
        /// </summary>
        private static Expression ParseFilter(string filter)
        {
            foreach (var op in new[] { Tuple.Create("!=", ExpressionOperator.NotEqual), Tuple.Create("=", ExpressionOperator.Equal), Tuple.Create("~", ExpressionOperator.Contains) })
            {
                int at = filter.IndexOf(op.Item1, StringComparison.Ordinal);
                if (at > 0)
                {
                    return new Expression { Property = filter.Substring(0, at), Operator = op.Item2, Value = filter.Substring(at + op.Item1.Length) };
                }
            }
            throw new ArgumentException("Filter must be Column=value, Column!=value or Column~part: " + filter);
        }

        /// <summary>
        /// Gives the id and state, adds the status code and brief when Status is set, and for a
        /// TransferStatus lists each destination path, printing "(none)" for a null path.
        /// </summary>
        private static string Describe(JobStatus status)
        {
            var transfer = status as TransferStatus;
            return string.Format("job {0} {1}{2}{3}", status.ID, status.JobState.Value,
                status.Status == null ? "" : " (" + status.Status.internalCode + ": " + status.Status.Brief + ")",
                transfer == null ? "" : ", destinations " + string.Join(", ", transfer.Dests.Select(d => d.DestinationPath ?? "(none)")));
        }

        /// <summary>
        /// jobservice-properties PORT ACCOUNTS USER PASSWORD JOBFILE OBSERVER NEW_OBSERVER
        /// NAME=VALUE...: submits the job, saves the properties, deletes the first, reads them back;
        /// registers OBSERVER for the user's jobs, moves it to NEW_OBSERVER and removes it.
        /// </summary>
        public static int Properties(string[] args)
        {
            using (StartServer(args))
            {
                string token;
                using (var client = new AdviseJobServiceFactory().CreateClientAndAuthenticateIfNeeded(Uri(args), null, args[2], args[3], out token))
                {
                    long id = Submit(client, ReadJob(args[4]));
                    // Properties are keyed on the new job id; each argument splits at its first
                    // '=', and a word without '=' becomes both the name and the value.
                    var properties = args.Skip(7).Select(a => new Property { FK = id, Name = a.Split('=')[0], Value = a.Substring(a.IndexOf('=') + 1) }).ToArray();
                    client.SaveJobProperties(properties);
                    Console.WriteLine("Job {0} properties: {1}", id, ShowProperties(client.GetJobProperties(id)));
                    // Only the first property is deleted; with no NAME=VALUE arguments an empty
                    // array is passed and the printed name is blank.
                    client.DeleteJobProperties(properties.Take(1).ToArray());
                    Console.WriteLine("After deleting {0}: {1}", properties.Select(p => p.Name).FirstOrDefault(), ShowProperties(client.GetJobProperties(id)));

                    string user = args[2], observer = args[5], newObserver = args[6];
                    // The two numbers are passed as given; ShowObservers then prints the timeouts
                    // the server reports for the observer.
                    client.AddObserver(observer, user, 0, 86400);
                    ShowObservers(client, "Observers after AddObserver(" + observer + ", " + user + ")");
                    client.ChangeObserverAddress(user, observer, newObserver);
                    ShowObservers(client, "After ChangeObserverAddress to " + newObserver);
                    // Only an ObserverFault is caught; if the call succeeds nothing is printed and
                    // that observer stays registered, because only the moved one is removed below.
                    try
                    {
                        client.AddObserver("not an address", user, 0, 86400);
                    }
                    catch (FaultException<ObserverFault> e)
                    {
                        Console.WriteLine("AddObserver(\"not an address\"): ObserverFault " + e.Detail.Message);
                    }
                    // Removes the observer by its new address, since ChangeObserverAddress moved
                    // it there.
                    client.RemoveObserver(newObserver, user);
                    ShowObservers(client, "After RemoveObserver");
                }
            }
            return 0;
        }

        private static string ShowProperties(Property[] properties)
        {
            return properties.Length == 0 ? "(none)" : string.Join(", ", properties.Select(p => p.Name + "=" + p.Value));
        }

        private static void ShowObservers(IAdvISEJobService client, string what)
        {
            var observers = client.GetObservers();
            Console.WriteLine(what + ": " + (observers.Length == 0 ? "(none)" : string.Join(", ", observers.Select(o =>
                string.Format("{0} for '{1}' (unused {2} s, on error {3} s)", o.Address, o.JobInitiator, o.TimeoutOnUnuseInSec, o.TimeoutOnErrorInSec)))));
        }

        /// <summary>
        /// jobservice-cache PORT ACCOUNTS USER PASSWORD SECONDS: AdviseJobServiceFactoryWithCache
        /// keeping tokens SECONDS long: sign-in, reuse, another password, renewal after a logout,
        /// expiry; CredentialsRemoved is printed as it fires.
        /// </summary>
        public static int Cache(string[] args)
        {
            using (StartServer(args))
            {
                string uri = Uri(args), user = args[2], password = args[3];
                // The cache lifetime is read in seconds from the fifth argument and parsed with
                // the current culture.
                var cache = new AdviseJobServiceFactoryWithCache(new AdviseJobServiceFactory(), TimeSpan.FromSeconds(double.Parse(args[4])));
                // Assigned with '=' rather than '+=', so this handler replaces any earlier one; it
                // prints each name the cache passes to it.
                cache.CredentialsRemoved = name => Console.WriteLine("  CredentialsRemoved(" + name + ")");
                string first, token;
                // Each client is disposed at once; only the token returned through out is kept.
                cache.CreateClientAndAuthenticateIfNeeded(uri, user, password, out first).Dispose();
                Console.WriteLine("First call: token {0}, cached: {1}", first, cache.IsUserInCache(user, password));
                cache.CreateClientAndAuthenticateIfNeeded(uri, user, password, out token).Dispose();
                Console.WriteLine("Second call: token {0} ({1})", token, token == first ? "reused from the cache" : "new");
                // Asks for the same user with a different password; "none" is printed when
                // GetToken returns null.
                Console.WriteLine("Cached token for another password: " + (cache.GetToken(user, password + "x") ?? "none"));
                // Logs the first token out through a separate, uncached factory, so the cache's
                // entry is unchanged and the third call shows whether the cache reuses or renews
                // it.
                using (var client = new AdviseJobServiceFactory().CreateClient(uri, first))
                {
                    client.Logout(null);
                }
                Console.WriteLine("Logged out on the server; third call:");
                cache.CreateClientAndAuthenticateIfNeeded(uri, user, password, out token).Dispose();
                Console.WriteLine("  token {0} ({1}), cached: {2}", token, token == first ? "reused" : "renewed", cache.GetToken(user, password) == token);
                Console.WriteLine("Waiting {0} s for the cache entry to expire", args[4]);
                // Sleeps half a second past the lifetime so the entry is past its expiry before
                // IsUserInCache is asked.
                Thread.Sleep(TimeSpan.FromSeconds(double.Parse(args[4]) + 0.5));
                Console.WriteLine("Cached after expiry: " + cache.IsUserInCache(user, password));
            }
            return 0;
        }

        private static JobServer StartServer(string[] args)
        {
            // args[1] is the accounts file, read as user=password pairs by
            // GatewayExamples.ReadPairs.
            return new JobServer(new Uri(Uri(args)), GatewayExamples.ReadPairs(args[1]));
        }

        private static string Uri(string[] args)
        {
            return "http://127.0.0.1:" + int.Parse(args[0]) + "/AdvISEJobService/";
        }

        private static Job ReadJob(string file)
        {
            // Passes the three derived job types to the serializer along with Job, so files that
            // hold those types can be read as a Job.
            return new XmlHelper<Job>(null, new[] { typeof(MoveFileJob), typeof(CreateMetadataJob), typeof(TransferFileJob) }).Deserialize(File.ReadAllText(file));
        }
    }
}
