/*
 * Tests ConfigurationServiceClient and NotificationServiceClient against servers from
 * Stubs.Servers.Configuration, plus a local service that echoes a message header. The tests cover
 * a header added once going with every later call, saving, listing, reading and deleting scan
 * folders and targets, faults for missing objects, parameters and video servers, and duplex
 * notifications that stop after unsubscribing. Each server listens on its own loopback port.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Threading.Tasks;
using Advise.Configuration.Common;
using Stubs.Servers.Configuration;
using Xunit;

namespace Security.Tests.Configuration
{
    public class ConfigurationClientTests
    {
        /// <summary>
        /// The contract copies the configuration service's name and namespace, so the messages of
        /// ConfigurationServiceClient match it and are dispatched here.
        /// </summary>
        [ServiceContract(Name = "IConfigurationService", Namespace = "http://www.torbetor.tv/XMLSchema/Advise/Configuration/")]
        public interface IHeaderEchoService
        {
            [OperationContract]
            string[] GetGroupsPublishedToTarget(Guid targetId);
        }

        /// <summary>
        /// Answers with the value of the call's "Group" header, if it has one.
        /// </summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        public class HeaderEchoService : IHeaderEchoService
        {
            public string[] GetGroupsPublishedToTarget(Guid targetId)
            {
                MessageHeaders headers = OperationContext.Current.IncomingMessageHeaders;
                // FindHeader returns a negative index when the call carries no Group header in
                // that namespace, and the service then answers with an empty array.
                int index = headers.FindHeader("Group", "urn:test");
                return index < 0 ? new string[0] : new[] { headers.GetHeader<string>(index) };
            }
        }

        [Fact]
        public void AddedHeaderGoesWithTheLaterCalls()
        {
            var host = new ServiceHost(new HeaderEchoService());
            host.AddServiceEndpoint(typeof(IHeaderEchoService), new BasicHttpBinding(), "http://127.0.0.1:18853/configuration");
            host.Open();
            try
            {
                // On a thread of its own, which ends with the header's operation context.
                Task.Factory.StartNew(() =>
                {
                    var client = new ConfigurationServiceClient(new BasicHttpBinding(), new EndpointAddress("http://127.0.0.1:18853/configuration"));
                    // This call comes before AddHeader, so it carries no header.
                    Assert.Empty(client.GetGroupsPublishedToTarget(Guid.NewGuid()));
                    client.AddHeader(MessageHeader.CreateHeader("Group", "urn:test", "editors"));
                    Assert.Equal(new[] { "editors" }, client.GetGroupsPublishedToTarget(Guid.NewGuid()));
                    // A second call after AddHeader still carries the header, so the header is not
                    // used up by a single call.
                    Assert.Equal(new[] { "editors" }, client.GetGroupsPublishedToTarget(Guid.NewGuid()));
                    client.Close();
                }, TaskCreationOptions.LongRunning).Wait();
            }
            finally
            {
                host.Close();
            }
        }

        [Fact]
        public void ScanFoldersAndTargetsAreSavedListedReadAndDeleted()
        {
            using (var server = new ConfigurationServer(18850))
            {
                var client = new ConfigurationServiceClient(new BasicHttpBinding(), new EndpointAddress(server.Address));
                // Saving a new DTO returns its Guid. Saving the fetched copy with a changed Path
                // updates that record, since GetScanFolders then holds a single entry.
                Guid scanId = client.SaveScanFolder(new ScanFolderDto { Name = "news", Path = "/srv/news", MaxRunningSources = 3 });
                ScanFolderDto scan = client.GetScanFolderById(scanId, "2");
                Assert.Equal("/srv/news", scan.Path);
                Assert.Equal(3, scan.MaxRunningSources);
                scan.Path = "/srv/news2";
                client.SaveScanFolder(scan);
                Assert.Equal("/srv/news2", client.GetScanFolders("2").Single().Path);
                client.DeleteScanFolder(scanId);
                Assert.Empty(client.GetScanFolders("2"));
                // After deletion the list is empty and the lookup by id returns null instead of
                // faulting.
                Assert.Null(client.GetScanFolderById(scanId, "2"));

                Guid targetId = client.SaveTarget(new TargetDto { Name = "archive", Owner = "ops" });
                client.PublishTarget("editors", targetId);
                Assert.Equal(new[] { "editors" }, client.GetGroupsPublishedToTarget(targetId));
                Assert.Equal("archive", client.GetTargets("2").Single().Name);
                client.DeleteTarget(targetId);
                // Asking for the groups of a deleted target faults with ObjectDoesNotExistFault
                // naming the Target type, and deleting the already deleted folder faults the same
                // way.
                var missing = Assert.Throws<FaultException<ObjectDoesNotExistFault>>(() => client.GetGroupsPublishedToTarget(targetId));
                Assert.Equal(ObjectType.Target, missing.Detail.Type);
                Assert.Throws<FaultException<ObjectDoesNotExistFault>>(() => client.DeleteScanFolder(scanId));
                client.Close();
            }
        }

        [Fact]
        public void ParametersVideoServersAndLicence()
        {
            using (var server = new ConfigurationServer(18851))
            {
                var client = new ConfigurationServiceClient(new BasicHttpBinding(), new EndpointAddress(server.Address));
                // The configuration server starts without a valid licence.
                Assert.False(client.HasValidLicense());
                ParametersDto parameters = client.GetParameters();
                parameters.Nickname = "newsroom";
                parameters.CachedJobCount = 500;
                // Parameters are read, changed and written back as a whole; a fresh read must show
                // both changes.
                client.SetParameters(parameters);
                Assert.Equal("newsroom", client.GetParameters().Nickname);
                Assert.Equal(500, client.GetParameters().CachedJobCount);

                // SaveXServer returns the int id that is used below to find this server.
                int id = client.SaveXServer(new XServerDto { Name = "XS-A", SerialNumber = "SN-1" });
                client.SaveXServer(new XServerDto { Name = "XS-B", SerialNumber = "SN-2" });
                // The names are sorted because the order in which the server returns them is not
                // asserted.
                Assert.Equal(new[] { "XS-A", "XS-B" }, client.GetXServers().XServers.Select(x => x.Name).OrderBy(n => n));
                Assert.Equal("SN-1", client.GetXServers().XServers.Single(x => x.ID == id).SerialNumber);
                client.Close();
            }
        }

        [Fact]
        public void SubscribedClientReceivesPushedNotificationsUntilItUnsubscribes()
        {
            using (var server = new NotificationServer(18852))
            {
                // Notifications use a duplex NetTcp binding without security. Events arrive on a
                // WCF thread, so the semaphore passes them to the test thread.
                var client = new NotificationServiceClient(new NetTcpBinding(SecurityMode.None), new EndpointAddress(server.Address));
                string data = null;
                var received = new SemaphoreSlim(0);
                client.SendNotificationToClientsReceived += (s, e) =>
                {
                    data = e.data;
                    received.Release();
                };
                try
                {
                    client.SubscribeToNotifications();
                    // SendNotification returns how many subscribed clients it reached: one while
                    // subscribed, zero after unsubscribing.
                    Assert.Equal(1, server.SendNotification("target saved"));
                    Assert.True(received.Wait(TimeSpan.FromSeconds(10)));
                    Assert.Equal("target saved", data);

                    client.UnsubscribeToNotifications();
                    Assert.Equal(0, server.SendNotification("parameters changed"));
                    // No event within half a second counts as no delivery.
                    Assert.False(received.Wait(TimeSpan.FromMilliseconds(500)));
                }
                finally
                {
                    // Abort tears the channel down without a closing handshake, even when an
                    // assert above has failed.
                    client.Abort();
                }
            }
        }
    }
}
