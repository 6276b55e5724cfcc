/*
 * Drives the gateway's ListenerWrapper against a job server: a job is created under one account,
 * and the listener registers observers under another. Workflow events registered for a job state
 * are called back when the job is already in that state or reaches it later. Each callback is
 * recorded in a BlockingCollection, and the test thread waits on it with a timeout. Disposing the
 * listener must remove its observers from the server.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Advise.Jobs;
using Advise.Jobs.InternalClient;
using Advise.Jobs.Interfaces;
using Advise.Jobs.Jobs;
using Advise.WFG.ListeningModule.Impl;
using Gateway.Host;
using Gateway.Listening.AddInViews;
using Stubs.Servers.JobService;
using Xunit;

namespace Security.Tests.Gateway
{
    public class ListenerTests
    {
        private const string ObserverUri = "http://127.0.0.1:19020/JobObserver/";
        private const string JobServiceUri = "http://127.0.0.1:19021/AdvISEJobService/";

        /// <summary>
        /// Creates a job service client and authenticates with the given account; the returned
        /// token is not used.
        /// </summary>
        private static IAdvISEJobService Client(string user, string password)
        {
            string token;
            return new AdviseJobServiceFactory().CreateClientAndAuthenticateIfNeeded(JobServiceUri, null, user, password, out token);
        }

        /// <summary>
        /// Lists the observers registered on the job server, using the gateway account.
        /// </summary>
        private static Observer[] Observers()
        {
            using (var client = (IDisposableAdvISEJobService)Client("gateway", "gw"))
            {
                return client.GetObservers();
            }
        }

        /// <summary>
        /// The event records "key name=value ..." of each call back and accepts it.
        /// </summary>
        private static IEventView Event(string key, long jobId, string state, BlockingCollection<string> calls)
        {
            return new EventView(new DictionaryView(new Dictionary<string, string> { { "JobId", jobId.ToString() }, { "JobState", state } }),
                result =>
                {
                    calls.Add(key + string.Concat(result.Keys.Select(k =>
                    {
                        string value;
                        result.TryGetValue(k, out value);
                        return " " + k + "=" + value;
                    })));
                    return true;
                });
        }

        [Fact]
        public void CallsWorkflowsBackWhenTheirJobIsOrGetsInTheState()
        {
            var accounts = new Dictionary<string, string> { { "gateway", "gw" }, { "ingest-WF3", "wf" } };
            using (var server = new JobServer(new Uri(JobServiceUri), accounts))
            {
                long job;
                using (var client = (IDisposableAdvISEJobService)Client("ingest-WF3", "wf"))
                {
                    job = client.Transfer(new TransferJob { Dests = new Dests { Dest = new Dest[] { new DestFile { location = "/out/a.mxf" } } } }, Guid.Empty, 0);
                }
                var listener = new ListenerWrapper();
                listener.Initialize(new LoggerFactoryView(TextWriter.Null), new DictionaryView(new Dictionary<string, string>
                {
                    { "ObserverServiceUri", ObserverUri }, { "XsquareServiceUri", JobServiceUri }, { "XsquareUsername", "gateway" }, { "XsquarePassword", "gw" }
                }));
                // Initialize registers ten observers at the configured observer address.
                Assert.Equal(10, Observers().Count(o => o.Address == ObserverUri));

                var calls = new BlockingCollection<string>();
                string call;
                listener.RegisterEvent("now", Event("now", job, "Scheduled", calls));
                Assert.True(calls.TryTake(out call, 10000));
                // The job is already Scheduled, so this callback fires at registration. With no
                // earlier transition, Status and PreviousState are empty, and the transfer's
                // single destination gives TargetsCount=1.
                Assert.Equal("now Status= PreviousState= TargetsCount=1 Destination0=/out/a.mxf", call);

                listener.RegisterEvent("later", Event("later", job, "Finished", calls));
                var gone = Event("gone", job, "Started", calls);
                listener.RegisterEvent("gone", gone);
                // An event unregistered before any state change never fires, so no gone entry
                // appears.
                listener.UnRegisterEvent("gone", gone);
                // Registering for a job id the server does not know is rejected.
                Assert.Throws<InvalidCriteriaException>(() => listener.RegisterEvent("unknown", Event("unknown", job + 1, "Finished", calls)));

                server.SetJobState(job, "Started", null);
                // Started does not match the later event's state, but Finished with internal code
                // 0 does, so the callback reports Status=0 and PreviousState=Started.
                server.SetJobState(job, "Finished", new StatusType { internalCode = "0" });
                Assert.True(calls.TryTake(out call, 10000));
                Assert.Equal("later Status=0 PreviousState=Started TargetsCount=1 Destination0=/out/a.mxf", call);

                listener.Dispose();
                // Disposing removes every observer, and the empty collection shows that no further
                // callback arrived.
                Assert.Empty(Observers());
                Assert.Empty(calls);
            }
        }
    }
}
