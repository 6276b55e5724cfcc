// Stands in for the remote file-transfer agent (FTA), a separate product not in the tree: serves
// IFtaConfigService and IFtaJobService (008) over basic HTTP on 127.0.0.1. A session starts on
// Configure and ends on Release; TransferFile copies the source file into the destination folder
// in the background; Cancel stops a running transfer and removes its partial file.
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Advise.Jobs;
using Advise.Jobs.Jobs;
using Advise.Jobs.Transfer;
using Fta.Services.Interfaces;

namespace Stubs.Servers.Fta
{
    public enum AgentJobState
    {
        Running,
        Completed,
        Cancelled,
        Failed
    }

    /// <summary>
    /// A transfer the agent has accepted.
    /// </summary>
    public class AgentJob
    {
        internal readonly CancellationTokenSource Cancellation = new CancellationTokenSource();
        internal Task Task;

        public long Id { get; internal set; }

        public string Destination { get; internal set; }

        public AgentJobState State { get; internal set; }

        public string Error { get; internal set; }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class FileTransferAgent : IFtaConfigService, IFtaJobService, IDisposable
    {
        /// <summary>The agent has no session: 004 reads this code as a disabled processor.</summary>
        public const int NotConfiguredCode = 30004;
        public const int ReservedCode = 30005;
        public const int UnknownSessionCode = 30006;
        public const int UnknownJobCode = 30007;
        public const int InvalidJobCode = 30008;

        private const int ChunkSize = 64 * 1024;

        private readonly object _lock = new object();
        private readonly Dictionary<long, AgentJob> _jobs = new Dictionary<long, AgentJob>();
        private readonly ServiceHost _host;
        private ConfigureRequest _configuration;
        private string _sessionId;

        /// <param name="port">The loopback port of the agent.</param>
        public FileTransferAgent(int port)
        {
            // Mono's service host blocks one pool thread per endpoint while waiting for requests;
            // with only as many pool threads as cores, requests wait until the pool grows.
            int workers, ports;
            ThreadPool.GetMinThreads(out workers, out ports);
            ThreadPool.SetMinThreads(Math.Max(workers, 16), Math.Max(ports, 16));
            string baseAddress = string.Format("http://127.0.0.1:{0}/", port);
            ConfigEndpoint = baseAddress + "config";
            JobEndpoint = baseAddress + "jobs";
            _host = new ServiceHost(this, new Uri(baseAddress));
            _host.AddServiceEndpoint(typeof(IFtaConfigService), new BasicHttpBinding(), "config");
            _host.AddServiceEndpoint(typeof(IFtaJobService), new BasicHttpBinding(), "jobs");
            _host.Open();
        }

        public string ConfigEndpoint { get; private set; }

        public string JobEndpoint { get; private set; }

        /// <summary>
        /// Pause after each copied block of 64 KB (a bandwidth limit); none by default.
        /// </summary>
        public TimeSpan ChunkDelay { get; set; }

        /// <summary>
        /// The configuration of the current session, or null when there is none.
        /// </summary>
        public ConfigureRequest Configuration
        {
            get { lock (_lock) { return _configuration; } }
        }

        public AgentJob GetJob(long jobId)
        {
            lock (_lock)
            {
                AgentJob job;
                return _jobs.TryGetValue(jobId, out job) ? job : null;
            }
        }

        /// <summary>
        /// Waits until the job is no longer running; false when it still runs after the timeout.
        /// </summary>
        public bool WaitForJob(long jobId, TimeSpan timeout)
        {
            AgentJob job = GetJob(jobId);
            return job != null && job.Task.Wait(timeout);
        }

        public void Configure(ConfigureRequest request)
        {
            if (request == null || string.IsNullOrEmpty(request.AdviseHostName))
            {
                throw Fault(InvalidJobCode, "Configuration without Advise host name", null);
            }
            lock (_lock)
            {
                if (_configuration != null && _configuration.AdviseHostName != request.AdviseHostName)
                {
                    throw Fault(ReservedCode, "Agent reserved by another Advise host", _configuration.AdviseHostName);
                }
                if (_sessionId == null)
                {
                    _sessionId = Guid.NewGuid().ToString();
                }
                _configuration = request;
            }
        }

        public void Release(string adviseHostName)
        {
            lock (_lock)
            {
                if (_configuration == null || _configuration.AdviseHostName != adviseHostName)
                {
                    throw Fault(UnknownSessionCode, "No session for this Advise host", adviseHostName);
                }
                _configuration = null;
                _sessionId = null;
            }
        }

        public bool IsAlive()
        {
            return true;
        }

        public string GetCurrentSessionId()
        {
            lock (_lock)
            {
                return _sessionId ?? string.Empty;
            }
        }

        public void TransferFile(TransferFileJob job, long jobId, int maxRunningDestinations)
        {
            if (job == null || string.IsNullOrEmpty(job.SourceFile) || string.IsNullOrEmpty(job.DestinationFolder))
            {
                throw Fault(InvalidJobCode, "Transfer job without source file or destination folder", null);
            }
            if (!File.Exists(job.SourceFile))
            {
                throw Fault(InvalidJobCode, "Source file not found", job.SourceFile);
            }
            var agentJob = new AgentJob
            {
                Id = jobId,
                Destination = Path.Combine(job.DestinationFolder, Path.GetFileName(job.SourceFile)),
                State = AgentJobState.Running
            };
            lock (_lock)
            {
                CheckSession();
                if (_jobs.ContainsKey(jobId))
                {
                    throw Fault(InvalidJobCode, "Job id already used", jobId.ToString());
                }
                _jobs.Add(jobId, agentJob);
                agentJob.Task = Task.Run(() => Copy(job.SourceFile, agentJob));
            }
        }

        public void Cancel(CancelJob job, long jobId)
        {
            AgentJob related;
            lock (_lock)
            {
                CheckSession();
                if (job == null || !_jobs.TryGetValue(job.RelatedJobId, out related))
                {
                    throw Fault(UnknownJobCode, "Unknown job", job == null ? null : job.RelatedJobId.ToString());
                }
            }
            related.Cancellation.Cancel();
        }

        public void Dispose()
        {
            lock (_lock)
            {
                foreach (AgentJob job in _jobs.Values)
                {
                    job.Cancellation.Cancel();
                }
            }
            _host.Close();
        }

        private void CheckSession()
        {
            if (_sessionId == null)
            {
                throw Fault(NotConfiguredCode, "Agent not configured", null);
            }
        }

        private void Copy(string source, AgentJob job)
        {
            CancellationToken token = job.Cancellation.Token;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(job.Destination));
                using (FileStream input = File.OpenRead(source))
                using (FileStream output = File.Create(job.Destination))
                {
                    var buffer = new byte[ChunkSize];
                    int read;
                    while (!token.IsCancellationRequested && (read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        if (ChunkDelay > TimeSpan.Zero)
                        {
                            token.WaitHandle.WaitOne(ChunkDelay);
                        }
                    }
                }
                if (token.IsCancellationRequested)
                {
                    File.Delete(job.Destination);
                    job.State = AgentJobState.Cancelled;
                }
                else
                {
                    job.State = AgentJobState.Completed;
                }
            }
            catch (Exception ex)
            {
                job.Error = ex.Message;
                job.State = AgentJobState.Failed;
            }
        }

        private static FaultException<StatusType> Fault(int code, string brief, string extraInfo)
        {
            return new FaultException<StatusType>(new StatusType { code = code, Brief = brief, ExtraInfo = extraInfo }, brief);
        }
    }
}
