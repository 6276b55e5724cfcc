using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Advise.Common;
using Advise.Core.Exceptions;
using Advise.Core.Orchestration.Send;
using Advise.Jobs.Jobs;
using Advise.Jobs.Transfer;
using Advise.Jobs.Wrapping.Entities.V2;
using Fta.Services;
using Fta.Services.Interfaces;
using ProjectBase.Tools.Logging;
using Stubs.Servers.Fta;

namespace Security.Examples
{
    /// <summary>
    /// Subcommands for the remote job processors (004, 008, 025) against the file-transfer agent
    /// stand-in.
    /// </summary>
    public static class ProcessorExamples
    {
        /// <summary>
        /// Each subcommand has its own port, and each starts its own agent on it. CreateProcessor
        /// and the FileTransferAgent constructor must receive the same value.
        /// </summary>
        private const int ConfigAgentPort = 18810;
        private const int TransferAgentPort = 18812;

        /// <summary>
        /// fta-config NICKNAME GROUP: configures an agent through FtaConfigurationClient, checks its
        /// session, pings and releases it, shows the configuration XML that XmlConfigLoggerHelper
        /// logged, then stops the agent and asks again.
        /// </summary>
        public static int FtaConfig(string[] args)
        {
            // The log file is deleted first, so the file read after the agent stops holds only the
            // envelopes logged from here on, and the printed message count covers only them.
            var logConfig = (FileConfiguration)ConfigurationManager.GetSection("LoggingConfiguration/Custom/XmlConfigBeforeSendConfiguration");
            File.Delete(logConfig.GetPath());
            // args[0] is the nickname and args[1] is the group, and neither is checked. With fewer
            // than two arguments this throws IndexOutOfRangeException before any agent starts.
            FtaProcessor processor = CreateProcessor(ConfigAgentPort, args[0], args[1]);
            var client = CreateClient();
            var agent = new FileTransferAgent(ConfigAgentPort);
            try
            {
                client.SendConfiguration(processor);
                // agent.Configuration is the request the agent received, so the printed fields
                // show what SendConfiguration actually put on the wire.
                ConfigureRequest received = agent.Configuration;
                Console.WriteLine("Agent configured by host '{0}': nickname '{1}', group '{2}', reporting to {3} every {4} s",
                    received.AdviseHostName, received.ReportingNickname, received.ReportingGroup, received.ReportingSoapUri, received.ReportingFrequency);
                // The session id is read from the agent's config endpoint and stored, and
                // Configured is set, before the session and alive checks run against this
                // processor.
                processor.ICurrentSessionId = ReadSession(processor);
                processor.Configured = true;
                Console.WriteLine("Session id: " + processor.ICurrentSessionId);
                Console.WriteLine("Session still active: " + client.IsSessionStillActive(processor));
                Console.WriteLine("Alive: " + client.IsAlive(processor));
                client.Release(processor);
                // The state is printed again after Release so the two lines show what Release
                // changed on the processor and on the agent.
                Console.WriteLine("Released; configured: " + processor.Configured + ", session still active: " + client.IsSessionStillActive(processor));
            }
            finally
            {
                // The agent is disposed in finally, so its listener stops even if a configure call
                // throws. Everything after this point runs against an agent that is no longer
                // listening.
                agent.Dispose();
            }
            string log = File.ReadAllText(logConfig.GetPath());
            // Extracts the first SOAP body. The substring length is end - start + 9 because
            // "</s:Body>" is 9 characters, which keeps the closing tag. If either tag is missing
            // or they are out of order, the whole log is printed instead.
            int start = log.IndexOf("<s:Body", StringComparison.Ordinal);
            int end = log.IndexOf("</s:Body>", StringComparison.Ordinal);
            // Splitting on "<s:Envelope" yields one more piece than there are occurrences, hence
            // the -1. Two logged envelopes give three pieces and print 2.
            Console.WriteLine("Configuration XML logged before send ({0} messages), first body:", log.Split(new[] { "<s:Envelope" }, StringSplitOptions.None).Length - 1);
            Console.WriteLine(start >= 0 && end > start ? log.Substring(start, end - start + 9) : log);

            Console.WriteLine("Agent stopped.");
            // These calls now reach no listener, so the printed values show how the client reports
            // an agent that has gone away.
            Console.WriteLine("Alive: " + client.IsAlive(processor));
            Console.WriteLine("Session still active: " + client.IsSessionStillActive(processor));
            // Configuring the stopped agent is caught only as JobProcessorUnreachableException.
            // Any other exception type escapes the command.
            try
            {
                client.SendConfiguration(processor);
            }
            catch (JobProcessorUnreachableException ex)
            {
                Console.WriteLine("Configure: " + ex.GetType().Name + ": " + ex.Message);
            }
            return 0;
        }

        /// <summary>
        /// fta-transfer SOURCE_FILE DEST_FOLDER: sends a transfer job through FtaJobSender and waits
        /// for the file; sends a second, slowed-down transfer into DEST_FOLDER/cancelled and cancels
        /// it; then shows the status of the agent's faults (unknown job, agent not configured).
        /// </summary>
        public static int FtaTransfer(string[] args)
        {
            // The nickname and group are fixed here. args[0] is the source file and args[1] is the
            // destination folder.
            FtaProcessor processor = CreateProcessor(TransferAgentPort, "transfer", "examples");
            var client = CreateClient();
            var sender = new FtaJobSender();
            var factory = new JobWrapperFactory();
            // The using block disposes the agent on every path out, including when a send or wait
            // throws.
            using (var agent = new FileTransferAgent(TransferAgentPort))
            {
                // The agent is configured before any job is sent. Job 5 at the end shows the fault
                // the agent raises once it has been released.
                client.SendConfiguration(processor);

                sender.Send(factory.Create(new TransferFileJob { id = "1", SourceFile = args[0], DestinationFolder = args[1] }, new HostJob { ID = 1 }), processor);
                // WaitForJob blocks for at most one minute. GetJob then reads whatever state job 1
                // reached.
                agent.WaitForJob(1, TimeSpan.FromMinutes(1));
                AgentJob done = agent.GetJob(1);
                Console.WriteLine("Job 1: {0} -> {1}", done.State, done.Destination);
                // Prints False when the destination file is missing, and otherwise compares the
                // two files byte for byte.
                Console.WriteLine("Same content as the source: " + (File.Exists(done.Destination) && File.ReadAllBytes(done.Destination).SequenceEqual(File.ReadAllBytes(args[0]))));

                // The chunk delay slows job 2, so cancel job 3, sent right after it, arrives while
                // the transfer is still running.
                agent.ChunkDelay = TimeSpan.FromMilliseconds(500);
                sender.Send(factory.Create(new TransferFileJob { id = "2", SourceFile = args[0], DestinationFolder = Path.Combine(args[1], "cancelled") }, new HostJob { ID = 2 }), processor);
                // RelatedJobId 2 ties this cancel to host job 2, the transfer sent just above.
                sender.Send(factory.Create(new CancelJob { id = "3", RelatedJobId = 2 }, new HostJob { ID = 3 }), processor);
                agent.WaitForJob(2, TimeSpan.FromMinutes(1));
                AgentJob cancelled = agent.GetJob(2);
                Console.WriteLine("Job 2 after cancel job 3: {0}; file left at {1}: {2}", cancelled.State, cancelled.Destination, File.Exists(cancelled.Destination));

                // Job 99 was never sent to the agent. TrySend prints the resulting fault instead
                // of ending the command.
                TrySend(sender, processor, factory.Create(new CancelJob { id = "4", RelatedJobId = 99 }, new HostJob { ID = 4 }), "Cancel of unknown job 99");
                // Released before job 5, so the agent is no longer configured when that transfer
                // arrives.
                client.Release(processor);
                TrySend(sender, processor, factory.Create(new TransferFileJob { id = "5", SourceFile = args[0], DestinationFolder = args[1] }, new HostJob { ID = 5 }), "Transfer to the released agent");
            }
            return 0;
        }

        /// <summary>
        /// Sends one job and prints either "sent" or the code, internal code, brief and extra info
        /// from the ErrorStatus of a JobProcessingException. Any other exception propagates to the
        /// caller.
        /// </summary>
        private static void TrySend(FtaJobSender sender, FtaProcessor processor, Advise.Jobs.Wrapping.V2.JobWrapper job, string what)
        {
            try
            {
                sender.Send(job, processor);
                Console.WriteLine(what + ": sent");
            }
            catch (JobProcessingException ex)
            {
                Console.WriteLine("{0}: {1} code {2}, internal code '{3}', brief '{4}', extra info '{5}'",
                    what, ex.GetType().Name, ex.ErrorStatus.code, ex.ErrorStatus.internalCode, ex.ErrorStatus.Brief, ex.ErrorStatus.ExtraInfo);
            }
        }

        private static FtaProcessor CreateProcessor(int port, string nickname, string group)
        {
            string address = "http://127.0.0.1:" + port + "/";
            return new FtaProcessor
            {
                ID = 1,
                Name = "FTA " + nickname,
                IApplicationId = "fta-" + nickname,
                ComputerName = "127.0.0.1",
                ConfigEndpoint = address + "config",
                JobEndpoint = address + "jobs",
                IConfiguration = new FtaConfiguration { Nickname = nickname, GroupName = group, MaxRunningTargets = 4 },
                RunningTargetsAvailable = 4
            };
        }

        private static FtaConfigurationClient CreateClient()
        {
            // The client is given a notification-center URI built from Settings.StaticHost on port
            // 18819, together with 30 and a new StatusService.
            var uriProvider = new UriProvider { ExternalNotificationCenterUri = new Uri("http://" + Settings.StaticHost + ":18819/NotificationCenter") };
            return new FtaConfigurationClient(uriProvider, 30, new StatusService());
        }

        /// <summary>
        /// The host reads the new session id from the agent through FtaConfigurationService.
        /// </summary>
        private static string ReadSession(FtaProcessor processor)
        {
            // Opens a ChannelFactory with BasicHttpBinding on the processor's config endpoint and
            // asks FtaConfigurationService for the session. The factory is closed in finally, even
            // when the call fails.
            var factory = new ChannelFactory<IFtaConfigService>(new BasicHttpBinding(), processor.ConfigEndpoint);
            try
            {
                return new FtaConfigurationService(factory.CreateChannel(), 30).GetProcessorSession(processor);
            }
            finally
            {
                factory.Close();
            }
        }
    }
}
