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
                using (var client = (Client)factory.CreateClientAndAuthenticateIfNeeded(Uri(18601), "", "anna", "pw", out first))
                {
                    Assert.Equal(first, client.Token);
                }
                using (factory.CreateClientAndAuthenticateIfNeeded(Uri(18601), first, "anna", "pw", out kept))
                {
                    Assert.Equal(first, kept);
                }
                factory.CreateClient(Uri(18601), first).Logout(null);
                using (var client = (Client)factory.CreateClientAndAuthenticateIfNeeded(Uri(18601), first, "anna", "pw", out renewed))
                {
                    Assert.NotEqual(first, renewed);
                    Assert.Equal(renewed, client.Token);
                    Assert.True(client.GetRemainingSessionTime() > 1700);
                }
                server.SessionLifetime = TimeSpan.FromSeconds(29);
                using (factory.CreateClientAndAuthenticateIfNeeded(Uri(18601), renewed, "anna", "pw", out shortened))
                {
                    Assert.NotEqual(renewed, shortened);
                }
            }
        }

        [Fact]
        public void OtherFaultsThanInvalidSessionReachTheCaller()
        {
            using (StartServer(18602, "anna", "pw"))
            {
                string token;
                var fault = Assert.Throws<FaultException<StatusType>>(() =>
                    new AdviseJobServiceFactory().CreateClientAndAuthenticateIfNeeded(Uri(18602), null, "anna", "wrong", out token));
                Assert.Equal(JobServer.SignInRefused, fault.Detail.internalCode);
            }
        }
    }
}
