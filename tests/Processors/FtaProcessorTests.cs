/*
 * Runs the configuration client and job sender against a local stub agent, on a separate port per
 * test. Covers configuring, session checks, pinging and releasing, the unreachable case, host
 * fallback to a cached address, a real transfer and its cancellation, agent fault mapping, and
 * rejected jobs. One helper derives all endpoints and names from the port.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using Advise.Core.EntityInterfaces;
using Advise.Core.Exceptions;
using Advise.Core.Orchestration.Send;
using Advise.Core.XmlInterfaces;
using Advise.Jobs.Jobs;
using Advise.Jobs.Transfer;
using Advise.Jobs.Wrapping.Entities.V2;
using Advise.Jobs.Wrapping.V2;
using Fta.Services;
using JobProcessors.Services.Common;
using ProjectBase.Tools.Logging;
using Stubs.Servers.Fta;
using Xunit;

namespace Security.Tests.Processors
{
    public class FtaProcessorTests
    {
        private readonly JobWrapperFactory _factory = new JobWrapperFactory();

        /// <summary>
        /// The port also serves as ID and name suffix, so the nickname the agent reports shows
        /// which processor configured it.
        /// </summary>
        private static FtaProcessor Processor(string host, int port)
        {
            string address = "http://" + host + ":" + port + "/";
            return new FtaProcessor
            {
                ID = port,
                Name = "fta" + port,
                IApplicationId = "fta" + port,
                ComputerName = host,
                ConfigEndpoint = address + "config",
                JobEndpoint = address + "jobs",
                IConfiguration = new FtaConfiguration { Nickname = "nick" + port, GroupName = "group" },
                RunningTargetsAvailable = 2
            };
        }

        private static FtaConfigurationClient Client()
        {
            // The agent must report this notification URI back as its reporting address.
            return new FtaConfigurationClient(new UriProvider { ExternalNotificationCenterUri = new Uri("http://127.0.0.1:18839/notify") }, 30, new StatusService());
        }

        [Fact]
        public void ConfigureCheckSessionPingAndRelease()
        {
            FtaProcessor processor = Processor("127.0.0.1", 18820);
            FtaConfigurationClient client = Client();
            using (var agent = new FileTransferAgent(18820))
            {
                client.SendConfiguration(processor);
                Assert.Equal("nick18820", agent.Configuration.ReportingNickname);
                Assert.Equal("http://127.0.0.1:18839/notify", agent.Configuration.ReportingSoapUri);
                // The session id and Configured flag are set by hand. Release then clears both the
                // flag and the agent's configuration, after which the session no longer counts as
                // active.
                processor.ICurrentSessionId = agent.GetCurrentSessionId();
                processor.Configured = true;

                Assert.True(client.IsSessionStillActive(processor));
                Assert.True(client.IsAlive(processor));
                client.Release(processor);
                Assert.False(processor.Configured);
                Assert.Null(agent.Configuration);
                Assert.False(client.IsSessionStillActive(processor));
            }
            // The client is expected to log the configuration XML before sending, at the path
            // configured in this section.
            var logConfig = (FileConfiguration)ConfigurationManager.GetSection("LoggingConfiguration/Custom/XmlConfigBeforeSendConfiguration");
            Assert.Contains("<ReportingNickname>nick18820</ReportingNickname>", File.ReadAllText(logConfig.GetPath()));
        }

        [Fact]
        public void ProcessorThatDoesNotAnswerIsUnreachable()
        {
            // No agent listens on this port.
            FtaProcessor processor = Processor("127.0.0.1", 18821);
            FtaConfigurationClient client = Client();
            Assert.Throws<JobProcessorUnreachableException>(() => client.SendConfiguration(processor));
            Assert.Throws<JobProcessorUnreachableException>(() => client.Release(processor));
            // The check calls return false, while configuring, releasing and sending throw.
            Assert.False(client.IsSessionStillActive(processor));
            Assert.False(client.IsAlive(processor));
            Assert.Throws<JobProcessorUnreachableException>(() => new FtaJobSender().Send(_factory.Create(new CancelJob { RelatedJobId = 1 }, new HostJob { ID = 2 }), processor));
        }

        [Fact]
        public void UnknownHostNameIsRetriedOnTheProcessorsIpv4Address()
        {
            // Names under .invalid never resolve. The test expects the IPv6 loopback to be skipped
            // and the IPv4 address to be used.
            FtaProcessor processor = Processor("fta-agent.invalid", 18822);
            processor.CachedIpAddresses = new[] { IPAddress.IPv6Loopback, IPAddress.Parse("127.0.0.1") };
            using (var agent = new FileTransferAgent(18822))
            {
                Client().SendConfiguration(processor);
                Assert.Equal("nick18822", agent.Configuration.ReportingNickname);
            }
        }

        [Fact]
        public void TransferArrivesAndCancelStopsARunningTransfer()
        {
            string folder = Path.Combine(Path.GetTempPath(), "fta-tests-" + Guid.NewGuid());
            string source = Path.Combine(folder, "clip.bin");
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(source, new byte[200000]);
            FtaProcessor processor = Processor("127.0.0.1", 18823);
            var sender = new FtaJobSender();
            try
            {
                using (var agent = new FileTransferAgent(18823))
                {
                    Client().SendConfiguration(processor);
                    sender.Send(_factory.Create(new TransferFileJob { SourceFile = source, DestinationFolder = Path.Combine(folder, "out") }, new HostJob { ID = 1 }), processor);
                    // Waits up to 30 seconds for the agent to finish job 1 before checking the
                    // copy's size.
                    Assert.True(agent.WaitForJob(1, TimeSpan.FromSeconds(30)));
                    Assert.Equal(200000, new FileInfo(Path.Combine(folder, "out", "clip.bin")).Length);

                    // A one-second delay per chunk keeps job 2 running long enough for the cancel,
                    // job 3 with RelatedJobId 2, to reach it.
                    agent.ChunkDelay = TimeSpan.FromSeconds(1);
                    sender.Send(_factory.Create(new TransferFileJob { SourceFile = source, DestinationFolder = Path.Combine(folder, "cancelled") }, new HostJob { ID = 2 }), processor);
                    sender.Send(_factory.Create(new CancelJob { RelatedJobId = 2 }, new HostJob { ID = 3 }), processor);
                    Assert.True(agent.WaitForJob(2, TimeSpan.FromSeconds(30)));
                    Assert.Equal(AgentJobState.Cancelled, agent.GetJob(2).State);
                    // A cancelled transfer leaves no partial file behind.
                    Assert.False(File.Exists(Path.Combine(folder, "cancelled", "clip.bin")));
                }
            }
            finally
            {
                // Runs even when an assertion fails, removing the source and both destination
                // folders.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AgentFaultsEndAsTheMappedStatus()
        {
            FtaProcessor processor = Processor("127.0.0.1", 18824);
            var sender = new FtaJobSender();
            using (new FileTransferAgent(18824))
            {
                // Releasing an unconfigured agent is a validation error, not unreachability.
                Assert.Throws<ConfigurationValidationException>(() => Client().Release(processor));
                var notConfigured = Assert.Throws<JobProcessingException>(() => sender.Send(_factory.Create(new CancelJob { RelatedJobId = 5 }, new HostJob { ID = 6 }), processor));
                Assert.Equal("JobProcessorNotConfigured", notConfigured.ErrorStatus.internalCode);
                Assert.Equal("Agent not configured", notConfigured.ErrorStatus.Brief);

                Client().SendConfiguration(processor);
                var unknownJob = Assert.Throws<JobProcessingException>(() => sender.Send(_factory.Create(new CancelJob { RelatedJobId = 5 }, new HostJob { ID = 6 }), processor));
                // Once configured, cancelling an unknown job gives the agent's unknown-job code,
                // with the related id 5 as extra info.
                Assert.Equal(FileTransferAgent.UnknownJobCode, unknownJob.ErrorStatus.code);
                Assert.Equal("5", unknownJob.ErrorStatus.ExtraInfo);
            }
        }

        [Fact]
        public void JobsTheSenderCannotSendAreRejected()
        {
            FtaProcessor processor = Processor("127.0.0.1", 18825);
            var sender = new FtaJobSender();
            // A job the wrapper factory did not build fails the argument check. A wrapped update
            // is a type the sender cannot send, so it raises InvalidOperationException.
            Assert.Throws<ArgumentException>(() => sender.Send(new V1Job(), processor));
            Assert.Throws<InvalidOperationException>(() => sender.Send(_factory.Create(new UpdateJob(), new HostJob()), processor));
        }

        private class V1Job : IRoutableJob
        {
            public IJob JobEntity { get; set; }
        }
    }
}
