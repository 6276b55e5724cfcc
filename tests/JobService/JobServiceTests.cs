/*
 * Runs a local stub job server per test and drives it through the factory and client. Covers token
 * reuse and renewal, fault passing, submitting, querying, paging and cancelling jobs, properties
 * and observers, and a token cache keyed by user and password. Each test has its own port and
 * disposes its server at the end of its using block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Advise.Jobs;
using Advise.Jobs.InternalClient;
using Advise.Jobs.Jobs;
using Stubs.Servers.JobService;
using WCF.Expression.Model;
using Xunit;

namespace Security.Tests.JobService
{
    public class JobServiceTests
    {
        /// <summary>
        /// The stub accepts only the single user and password passed in.
        /// </summary>
        private static JobServer StartServer(int port, string user, string password)
        {
            return new JobServer(new Uri(Uri(port)), new Dictionary<string, string> { { user, password } });
        }

        private static string Uri(int port)
        {
            return "http://127.0.0.1:" + port + "/jobs/";
        }

        [Fact]
        public void EmptyLoggedOutOrShortTokenIsRenewedAndValidOneKept()
        {
            using (var server = StartServer(18601, "anna", "pw"))
            {
                var factory = new AdviseJobServiceFactory();
                string first, kept, renewed, shortened;
                // An empty token forces a sign-in. The new token comes back through the out
                // parameter and is also held by the client.
                using (var client = (Client)factory.CreateClientAndAuthenticateIfNeeded(Uri(18601), "", "anna", "pw", out first))
                {
                    Assert.Equal(first, client.Token);
                }
                // A token that is still valid is returned unchanged, without a new sign-in.
                using (factory.CreateClientAndAuthenticateIfNeeded(Uri(18601), first, "anna", "pw", out kept))
                {
                    Assert.Equal(first, kept);
                }
                using (var client = factory.CreateClient(Uri(18601), first))
                {
                    // Logging out invalidates the token, so the next factory call must sign in
                    // again.
                    client.Logout(null);
                }
                using (var client = (Client)factory.CreateClientAndAuthenticateIfNeeded(Uri(18601), first, "anna", "pw", out renewed))
                {
                    Assert.NotEqual(first, renewed);
                    Assert.Equal(renewed, client.Token);
                    Assert.True(client.GetRemainingSessionTime() > 1700);
                }
                // With a 29-second lifetime, even a freshly issued token counts as too short, so
                // it is renewed on the next call.
                server.SessionLifetime = TimeSpan.FromSeconds(29);
                factory.CreateClientAndAuthenticateIfNeeded(Uri(18601), null, "anna", "pw", out shortened).Dispose();
                using (factory.CreateClientAndAuthenticateIfNeeded(Uri(18601), shortened, "anna", "pw", out renewed))
                {
                    Assert.NotEqual(shortened, renewed);
                }
            }
        }

        [Fact]
        public void OtherFaultsThanInvalidSessionReachTheCaller()
        {
            using (StartServer(18602, "anna", "pw"))
            {
                string token;
                // A refused sign-in is not an invalid-session fault, so the factory lets it reach
                // the caller instead of retrying.
                var fault = Assert.Throws<FaultException<StatusType>>(() =>
                    new AdviseJobServiceFactory().CreateClientAndAuthenticateIfNeeded(Uri(18602), null, "anna", "wrong", out token));
                Assert.Equal(JobServer.SignInRefused, fault.Detail.internalCode);
            }
        }

        [Fact]
        public void SubmittedJobsAreFoundPagedAndCancelled()
        {
            using (StartServer(18603, "anna", "pw"))
            {
                string token;
                using (var client = new AdviseJobServiceFactory().CreateClientAndAuthenticateIfNeeded(Uri(18603), null, "anna", "pw", out token))
                {
                    var transfer = new TransferJob { Dests = new Dests { Dest = new Dest[] { new DestFile { location = @"\\nas\out\a.mxf" } } } };
                    long first = client.Transfer(transfer, Guid.NewGuid(), 0);
                    long second = client.Transfer(transfer, Guid.NewGuid(), first);
                    long delete = client.DeleteMedia(new DeleteMediaJob(), 0);

                    var status = Assert.IsType<TransferStatus>(client.GetJobById(first));
                    Assert.Equal(@"\\nas\out\a.mxf", status.Dests.Single().DestinationPath);
                    // Running jobs come back in submission order, including the delete job.
                    Assert.Equal(new[] { first, second, delete }, client.GetRunningJobs("anna").Select(j => j.ID));

                    // The filter matches the two transfers, and TotalCount counts both. Expecting
                    // the first transfer on page 1 after a descending id sort treats the page
                    // index as zero-based, with ids growing in submission order.
                    var page = client.GetCachedJobs(new Expression { Property = "Type", Operator = ExpressionOperator.Equal, Value = "TransferJob" },
                        new[] { new SortExpression { Property = "ID", Descending = true } }, 1, 1);
                    Assert.Equal(2, page.TotalCount);
                    Assert.Equal(first, page.Jobs.Single().ID);

                    // Cancelling marks the related job Finished and stores its earlier state as a
                    // property. It then leaves the running list and appears among finished jobs
                    // within the one-minute window.
                    client.Cancel(new CancelJob { RelatedJobId = second });
                    var cancelled = client.GetJobById(second);
                    Assert.Equal("Finished", cancelled.JobState.Value);
                    Assert.Equal("Scheduled", cancelled.Properties.Single(p => p.Name == "XsqInternalPreviousJobState").Value);
                    Assert.Equal(new[] { first, delete }, client.GetRunningJobs("").Select(j => j.ID));
                    Assert.Equal(second, client.GetFinishedJobs("anna", DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1)).First().ID);
                }
            }
        }

        [Fact]
        public void PropertiesAreSavedAndDeletedAndObserversChanged()
        {
            using (StartServer(18604, "anna", "pw"))
            {
                string token;
                using (var client = new AdviseJobServiceFactory().CreateClientAndAuthenticateIfNeeded(Uri(18604), null, "anna", "pw", out token))
                {
                    long id = client.DeleteMedia(new DeleteMediaJob(), 0);
                    // Values keep their type: the long 42 is read back as a long.
                    client.SaveJobProperties(new[] { new Property { FK = id, Name = "Owner", Value = "news" }, new Property { FK = id, Name = "Size", Value = 42L } });
                    client.DeleteJobProperties(new[] { new Property { FK = id, Name = "Owner" } });
                    var property = client.GetJobProperties(id).Single();
                    Assert.Equal("Size", property.Name);
                    Assert.Equal(42L, property.Value);

                    client.AddObserver("http://127.0.0.1:18605/observer", "wf1", 0, 86400);
                    client.AddObserver("http://127.0.0.1:18605/observer", "wf2", 0, 86400);
                    client.ChangeObserverAddress("wf1", "http://127.0.0.1:18605/observer", "http://127.0.0.1:18606/observer");
                    // Removing by the old address with an empty initiator drops wf2, the only
                    // observer still there, and leaves the moved wf1.
                    client.RemoveObserver("http://127.0.0.1:18605/observer", "");
                    var observer = client.GetObservers().Single();
                    Assert.Equal("http://127.0.0.1:18606/observer", observer.Address);
                    Assert.Equal("wf1", observer.JobInitiator);
                    Assert.Equal(86400, observer.TimeoutOnErrorInSec);
                }
            }
        }

        [Fact]
        public void CacheReusesTokenPerUserAndPasswordAndReportsDroppedCredentials()
        {
            using (var server = StartServer(18607, "bert", "pw"))
            {
                var removed = new List<string>();
                // Entries expire after one second, and the callback receives the user name of each
                // dropped entry.
                var cache = new AdviseJobServiceFactoryWithCache(new AdviseJobServiceFactory(), TimeSpan.FromSeconds(1)) { CredentialsRemoved = removed.Add };
                string first, second;
                cache.CreateClientAndAuthenticateIfNeeded(Uri(18607), "bert", "pw", out first).Dispose();
                cache.CreateClientAndAuthenticateIfNeeded(Uri(18607), "bert", "pw", out second).Dispose();
                Assert.Equal(first, second);
                Assert.True(cache.IsUserInCache("bert", "pw"));
                // The cache keys on both user and password, so a different password finds no
                // token.
                Assert.Null(cache.GetToken("bert", "other"));
                using (var client = new AdviseJobServiceFactory().CreateClient(Uri(18607), first))
                {
                    client.Logout(null);
                }
                // A logged-out cached token is replaced by a new one, and this replacement is not
                // reported as a removal.
                cache.CreateClientAndAuthenticateIfNeeded(Uri(18607), "bert", "pw", out second).Dispose();
                Assert.NotEqual(first, second);
                Assert.Empty(removed);

                // Sleeping 1.5 seconds outlasts the one-second lifetime, so the entry expires and
                // the callback fires once.
                System.Threading.Thread.Sleep(1500);
                Assert.False(cache.IsUserInCache("bert", "pw"));
                Assert.Equal(new[] { "bert" }, removed);
            }
        }
    }
}
