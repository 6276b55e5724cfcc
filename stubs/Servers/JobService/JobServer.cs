// Stand-in for the central job service that 010's IAdvISEJobService talks to (the job server is
// not in the tree): a WCF service on a loopback address keeping sign-ins, sessions, jobs, job
// properties and observer registrations in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using Advise.Jobs;
using Advise.Jobs.Interfaces;
using Advise.Jobs.Jobs;
using Advise.Jobs.Transfer;
using WCF.Expression.Model;
using Expression = WCF.Expression.Model.Expression;

namespace Stubs.Servers.JobService
{
    /// <summary>
    /// Job service over BasicHttpBinding. Sign-in checks the configured accounts; a session lasts
    /// the <see cref="SessionLifetime"/> set at its sign-in. Each call but Authenticate and Logout
    /// needs a live session token in the "Token" header, else the Status fault with internal code
    /// "60002". A submitted job is "Scheduled" and its initiator is the session's user (profile
    /// and target ids are not checked); a cancelled job goes to "Finished". Each state change saves the old state
    /// in the job property "XsqInternalPreviousJobState". Job properties with FK 0 belong to the
    /// session. Cached-job queries filter and sort on the columns ID, Type, Initiator, State and
    /// Submitted.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    public sealed class JobServer : IAdvISEJobService, IDisposable
    {
        public const string SignInRefused = "60001";
        public const string InvalidSession = "60002";
        public const string UnknownJob = "60003";
        public const string JobFinished = "60004";
        public const string UnknownColumn = "60005";

        public const string Finished = "Finished";
        private const string Scheduled = "Scheduled";
        private const string PreviousStateProperty = "XsqInternalPreviousJobState";

        // The header that Advise.Authentication.UnitOfWork<,> puts on each call.
        private const string TokenHeaderName = "Token";
        private const string TokenHeaderNamespace = "http://www.vendor.example/XMLSchema/Authentication/";

        private readonly object _lock = new object();
        private readonly IDictionary<string, string> _accounts;
        private readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>();
        private readonly SortedDictionary<long, JobRecord> _jobs = new SortedDictionary<long, JobRecord>();
        private readonly List<Observer> _observers = new List<Observer>();
        private readonly ServiceHost _host;
        private long _lastJobId;

        /// <summary>
        /// Opens the service at the address (http://127.0.0.1:port/...) for the accounts given as
        /// user name and password.
        /// </summary>
        public JobServer(Uri address, IDictionary<string, string> accounts)
        {
            _accounts = new Dictionary<string, string>(accounts, StringComparer.Ordinal);
            SessionLifetime = TimeSpan.FromMinutes(30);
            _host = new ServiceHost(this, address);
            _host.AddServiceEndpoint(typeof(IAdvISEJobService), new BasicHttpBinding(), "");
            _host.Open();
        }

        public TimeSpan SessionLifetime { get; set; }

        public void Dispose()
        {
            _host.Close();
        }

        public string Authenticate(string username, string password)
        {
            string expected;
            if (username == null || !_accounts.TryGetValue(username, out expected) || expected != password)
            {
                throw Fault(SignInRefused, "Unknown user or wrong password");
            }
            var token = Guid.NewGuid().ToString("N");
            lock (_lock)
            {
                _sessions[token] = new Session { User = username, Expires = DateTime.UtcNow + SessionLifetime };
            }
            return token;
        }

        public void Logout(string token)
        {
            lock (_lock)
            {
                _sessions.Remove(token ?? string.Empty);
            }
        }

        public int GetRemainingSessionTime()
        {
            lock (_lock)
            {
                return (int)(CurrentSession().Expires - DateTime.UtcNow).TotalSeconds;
            }
        }

        public long Transfer(TransferJob job, Guid profileOrTargetId, long jobParentId)
        {
            return Submit(job, jobParentId);
        }

        public long Grab(GrabJob job, Guid profileOrTargetId, long jobParentId)
        {
            return Submit(job, jobParentId);
        }

        public long TransferFile(TransferFileJob job, Guid profileOrTargetId, long jobParentId)
        {
            return Submit(job, jobParentId);
        }

        public long DeleteMedia(DeleteMediaJob job, long jobParentId)
        {
            return Submit(job, jobParentId);
        }

        public long MoveFile(MoveFileJob job, long jobParentId)
        {
            return Submit(job, jobParentId);
        }

        public long CreateMetadata(CreateMetadataJob job, long jobParentId)
        {
            return Submit(job, jobParentId);
        }

        public long Reference(ReferenceJob job, long jobParentId)
        {
            return Submit(job, jobParentId);
        }

        public long Retry(RetryJob job)
        {
            return Submit(job, 0);
        }

        /// <summary>
        /// The update applies to a running job; it is recorded as a finished job of its own.
        /// </summary>
        public long Update(UpdateJob job)
        {
            lock (_lock)
            {
                RunningJob(job.RelatedJobId);
                var update = Add(job, 0);
                SetState(update, Finished, null);
                return update.Id;
            }
        }

        /// <summary>
        /// Finishes the related running job with a "Cancelled" status; the cancel job is recorded
        /// as a finished job of its own.
        /// </summary>
        public long Cancel(CancelJob job)
        {
            lock (_lock)
            {
                var related = RunningJob(job.RelatedJobId);
                var cancel = Add(job, 0);
                SetState(related, Finished, new StatusType { internalCode = "Cancelled", Brief = "Cancelled by job " + cancel.Id });
                SetState(cancel, Finished, null);
                return cancel.Id;
            }
        }

        public Property[] GetJobProperties(long jobId)
        {
            lock (_lock)
            {
                return PropertiesOf(jobId).Select(p => new Property { FK = jobId, Name = p.Key, Value = p.Value }).ToArray();
            }
        }

        public void SaveJobProperties(Property[] properties)
        {
            lock (_lock)
            {
                foreach (var property in properties ?? new Property[0])
                {
                    PropertiesOf(Convert.ToInt64(property.FK ?? 0L, CultureInfo.InvariantCulture))[property.Name] = property.Value;
                }
            }
        }

        public void DeleteJobProperties(Property[] properties)
        {
            lock (_lock)
            {
                foreach (var property in properties ?? new Property[0])
                {
                    PropertiesOf(Convert.ToInt64(property.FK ?? 0L, CultureInfo.InvariantCulture)).Remove(property.Name);
                }
            }
        }

        /// <summary>
        /// Unfinished jobs of the initiator (all initiators when empty), by id.
        /// </summary>
        public JobStatus[] GetRunningJobs(string initiatorName)
        {
            lock (_lock)
            {
                CurrentSession();
                return _jobs.Values.Where(j => j.State != Finished && IsOf(j, initiatorName)).Select(ToStatus).ToArray();
            }
        }

        public JobStatus GetJobById(long jobId)
        {
            lock (_lock)
            {
                CurrentSession();
                return ToStatus(Job(jobId));
            }
        }

        /// <summary>
        /// Jobs of the initiator (all initiators when empty) that finished between from and to.
        /// </summary>
        public JobStatus[] GetFinishedJobs(string initiatorName, DateTime from, DateTime to)
        {
            lock (_lock)
            {
                CurrentSession();
                return _jobs.Values
                    .Where(j => j.State == Finished && IsOf(j, initiatorName)
                        && j.FinishedAt >= from.ToUniversalTime() && j.FinishedAt <= to.ToUniversalTime())
                    .Select(ToStatus).ToArray();
            }
        }

        /// <summary>
        /// Every job kept by the filter (all without one), sorted by the order expressions, then
        /// by id; the page pageIndex of pageSize jobs.
        /// </summary>
        public ReportStatus GetCachedJobs(Expression filterExpression, SortExpression[] orderExpressions, int pageSize, int pageIndex)
        {
            lock (_lock)
            {
                CurrentSession();
                var jobs = _jobs.Values.Where(j => filterExpression == null || Matches(j, filterExpression)).ToList();
                IOrderedEnumerable<JobRecord> sorted = null;
                foreach (var order in orderExpressions ?? new SortExpression[0])
                {
                    Func<JobRecord, object> key = j => Column(j, order.Property);
                    sorted = sorted == null
                        ? (order.Descending ? jobs.OrderByDescending(key) : jobs.OrderBy(key))
                        : (order.Descending ? sorted.ThenByDescending(key) : sorted.ThenBy(key));
                }
                var page = (sorted == null ? (IEnumerable<JobRecord>)jobs : sorted.ThenBy(j => j.Id)).Skip(pageIndex * pageSize).Take(pageSize);
                return new ReportStatus { Jobs = page.Select(ToStatus).ToArray(), TotalCount = jobs.Count };
            }
        }

        /// <summary>
        /// Registers the observer address for the initiator's jobs; a second registration of the
        /// same address and initiator takes the new timeouts.
        /// </summary>
        public void AddObserver(string observerAddress, string jobInitiator, long timeoutOnUnuseInSec, long timeoutOnErrorInSec)
        {
            lock (_lock)
            {
                CurrentSession();
                CheckAddress(observerAddress);
                var observer = _observers.FirstOrDefault(o => o.Address == observerAddress && o.JobInitiator == (jobInitiator ?? string.Empty));
                if (observer == null)
                {
                    observer = new Observer { Address = observerAddress, JobInitiator = jobInitiator ?? string.Empty };
                    _observers.Add(observer);
                }
                observer.TimeoutOnUnuseInSec = timeoutOnUnuseInSec;
                observer.TimeoutOnErrorInSec = timeoutOnErrorInSec;
            }
        }

        /// <summary>
        /// Removes the address's registration for the initiator, or all of its registrations when
        /// the initiator is empty.
        /// </summary>
        public void RemoveObserver(string observerAddress, string jobInitiator)
        {
            lock (_lock)
            {
                CurrentSession();
                _observers.RemoveAll(o => o.Address == observerAddress && IsFor(o, jobInitiator));
            }
        }

        public void ChangeObserverAddress(string jobInitiator, string oldObserverAddress, string newObserverAddress)
        {
            lock (_lock)
            {
                CurrentSession();
                CheckAddress(newObserverAddress);
                var observers = _observers.Where(o => o.Address == oldObserverAddress && IsFor(o, jobInitiator)).ToList();
                if (observers.Count == 0)
                {
                    throw new FaultException<ObserverFault>(new ObserverFault { Message = "No observer at " + oldObserverAddress }, "No observer at " + oldObserverAddress);
                }
                observers.ForEach(o => o.Address = newObserverAddress);
            }
        }

        public Observer[] GetObservers()
        {
            lock (_lock)
            {
                CurrentSession();
                return _observers.Select(o => new Observer
                {
                    Address = o.Address,
                    JobInitiator = o.JobInitiator,
                    TimeoutOnUnuseInSec = o.TimeoutOnUnuseInSec,
                    TimeoutOnErrorInSec = o.TimeoutOnErrorInSec
                }).ToArray();
            }
        }

        /// <summary>
        /// The job model's enumeration type has no members, so there is nothing to list.
        /// </summary>
        public Advise.Jobs.Enum[] GetEnums()
        {
            lock (_lock)
            {
                CurrentSession();
                return new Advise.Jobs.Enum[0];
            }
        }

        private long Submit(Job job, long jobParentId)
        {
            lock (_lock)
            {
                return Add(job, jobParentId).Id;
            }
        }

        private JobRecord Add(Job job, long jobParentId)
        {
            var session = CurrentSession();
            if (jobParentId != 0)
            {
                Job(jobParentId);
            }
            var record = new JobRecord
            {
                Id = ++_lastJobId,
                Job = job,
                Initiator = session.User,
                State = Scheduled,
                Submitted = DateTime.UtcNow
            };
            _jobs.Add(record.Id, record);
            return record;
        }

        private static void SetState(JobRecord job, string state, StatusType status)
        {
            job.Properties[PreviousStateProperty] = job.State;
            job.State = state;
            job.Status = status;
            if (state == Finished)
            {
                job.FinishedAt = DateTime.UtcNow;
            }
        }

        private Session CurrentSession()
        {
            var headers = OperationContext.Current.IncomingMessageHeaders;
            int index = headers.FindHeader(TokenHeaderName, TokenHeaderNamespace);
            Session session;
            if (index < 0 || !_sessions.TryGetValue(headers.GetHeader<string>(index), out session))
            {
                throw Fault(InvalidSession, "Invalid session token");
            }
            if (session.Expires <= DateTime.UtcNow)
            {
                _sessions.Remove(headers.GetHeader<string>(index));
                throw Fault(InvalidSession, "Session expired");
            }
            return session;
        }

        private JobRecord Job(long jobId)
        {
            JobRecord job;
            if (!_jobs.TryGetValue(jobId, out job))
            {
                throw Fault(UnknownJob, "No job " + jobId);
            }
            return job;
        }

        private JobRecord RunningJob(long jobId)
        {
            var job = Job(jobId);
            if (job.State == Finished)
            {
                throw Fault(JobFinished, "Job " + jobId + " is finished");
            }
            return job;
        }

        private Dictionary<string, object> PropertiesOf(long jobId)
        {
            var session = CurrentSession();
            return jobId == 0 ? session.Properties : Job(jobId).Properties;
        }

        private static bool IsOf(JobRecord job, string initiator)
        {
            return string.IsNullOrEmpty(initiator) || job.Initiator == initiator;
        }

        private static bool IsFor(Observer observer, string initiator)
        {
            return string.IsNullOrEmpty(initiator) || observer.JobInitiator == initiator;
        }

        private static void CheckAddress(string address)
        {
            if (!Uri.IsWellFormedUriString(address, UriKind.Absolute))
            {
                throw new FaultException<ObserverFault>(new ObserverFault { Message = "Not an observer address: " + address }, "Not an observer address: " + address);
            }
        }

        private static bool Matches(JobRecord job, Expression filter)
        {
            var value = Convert.ToString(Column(job, filter.Property), CultureInfo.InvariantCulture);
            switch (filter.Operator)
            {
                case ExpressionOperator.Equal:
                    return string.Equals(value, filter.Value, StringComparison.OrdinalIgnoreCase);
                case ExpressionOperator.NotEqual:
                    return !string.Equals(value, filter.Value, StringComparison.OrdinalIgnoreCase);
                default:
                    return value.IndexOf(filter.Value ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0;
            }
        }

        private static object Column(JobRecord job, string name)
        {
            switch (name)
            {
                case "ID":
                    return job.Id;
                case "Type":
                    return job.Job.GetType().Name;
                case "Initiator":
                    return job.Initiator;
                case "State":
                    return job.State;
                case "Submitted":
                    return job.Submitted;
                default:
                    throw Fault(UnknownColumn, "No job column " + name);
            }
        }

        private static JobStatus ToStatus(JobRecord job)
        {
            var transfer = job.Job as TransferJob;
            var status = transfer == null ? new JobStatus() : new TransferStatus
            {
                Dests = (transfer.Dests?.Dest ?? new Dest[0]).OfType<DestFile>()
                    .Select(d => new DestinationStatus { DestinationPath = d.location }).ToArray()
            };
            status.ID = job.Id;
            status.JobState = new JobState { Value = job.State };
            status.Status = job.Status;
            status.Properties = job.Properties.Select(p => new Property { FK = job.Id, Name = p.Key, Value = p.Value }).ToArray();
            return status;
        }

        private static FaultException<StatusType> Fault(string internalCode, string brief)
        {
            return new FaultException<StatusType>(
                new StatusType { code = int.Parse(internalCode, CultureInfo.InvariantCulture), Brief = brief, internalCode = internalCode }, brief);
        }

        private sealed class Session
        {
            public string User;
            public DateTime Expires;
            public readonly Dictionary<string, object> Properties = new Dictionary<string, object>();
        }

        private sealed class JobRecord
        {
            public long Id;
            public Job Job;
            public string Initiator;
            public string State;
            public DateTime Submitted;
            public DateTime FinishedAt;
            public StatusType Status;
            public readonly Dictionary<string, object> Properties = new Dictionary<string, object>();
        }
    }
}
