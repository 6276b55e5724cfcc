using Advise.Authentication;
using Advise.Jobs.Interfaces;
using Advise.Jobs.Jobs;
using Advise.Jobs.Transfer;
using System;
using System.ServiceModel;
using System.Xml;
using WCF.Expression.Model;
using Expression = WCF.Expression.Model.Expression;

namespace Advise.Jobs.InternalClient
{
    /// <summary>
    /// Client to connect to advISE job server.
    /// </summary>
    public class Client : IDisposableAdvISEJobService
    {
        /// <summary>
        /// Creates a new client session. If token parameter is set, the same client session is used, not creating a new one.
        /// </summary>
        /// <param name="uri">Server URI</param>
        /// <param name="token">Optional session token to enable using the same session</param>
        /// <param name="timeout">Optional endpoint timeout</param>
        public Client(string uri, string token = null, TimeSpan timeout = new TimeSpan())
        {
            // Every size limit below is raised to the same 50,000,000 bytes, so large job lists
            // and reports fit in one message. MaxBufferSize must not exceed MaxReceivedMessageSize
            // under buffered transfer, which is why the two are kept equal.
            var httpBinding = new BasicHttpBinding();
            var readerQuotas = new XmlDictionaryReaderQuotas
            {
                MaxDepth = 1000,
                MaxArrayLength = 50000,
                MaxStringContentLength = 50000000,
                MaxNameTableCharCount = 50000,
                MaxBytesPerRead = 50000
            };
            httpBinding.ReaderQuotas = readerQuotas;
            httpBinding.MaxReceivedMessageSize = 50000000;
            httpBinding.MaxBufferSize = 50000000;
            httpBinding.MaxBufferPoolSize = 50000000;
            // A default TimeSpan of zero means no timeout was given. In that case the binding's
            // own open and send timeouts stay in place, and zero is never set as a timeout.
            if (timeout != new TimeSpan())
            {
                httpBinding.OpenTimeout = timeout;
                httpBinding.SendTimeout = timeout;
            }
            var uriObject = new EndpointAddress(uri);

            // Passing the token reuses an existing server session. With a null token, the session
            // only exists after Authenticate has been called.
            UnitOfWork = new UnitOfWork<JobServiceClient, IAdvISEJobService>(token, httpBinding, uriObject);
        }

        /// <summary>
        /// Binding settings come from the named endpoint configuration instead of code, so none of
        /// the size or timeout values above apply to this path.
        /// </summary>
        public Client(string endpointConfigurationName, EndpointAddress address, string token = null)
        {
            UnitOfWork = new UnitOfWork<JobServiceClient, IAdvISEJobService>(token, endpointConfigurationName, address);
        }

        private UnitOfWork<JobServiceClient, IAdvISEJobService> UnitOfWork { get; set; }

        /// <summary>
        /// The current token for the client.
        /// </summary>
        public string Token => UnitOfWork.Token;


        /// <summary>
        /// Authenticates a username and password to create a new session on the client
        /// </summary>
        /// <param name="username">Login username</param>
        /// <param name="password">Login password</param>
        /// <returns>A session token</returns>
        public string Authenticate(string username, string password)
        {
            // Results are captured in locals inside the callback because ExecuteOnServer returns
            // nothing. If the call throws, the local default is never returned.
            string ret = null;
            UnitOfWork.ExecuteOnServer(s =>
            {
                ret = s.Authenticate(username, password);
            });
            // Storing the returned token makes all later calls on this client use the new session,
            // including Logout and the Token property.
            UnitOfWork.Token = ret;

            return ret;
        }


        /// <summary>
        /// Closes a user session
        /// </summary>
        /// <param name="token">Session token provided by authentication</param>
        public void Logout(string token)
        {
            // When this client holds a session token, that one is logged out and the token
            // argument is ignored. The argument is only used by a client without a token.
            if (UnitOfWork.Token != null)
            {
                UnitOfWork.ExecuteOnServer(s =>
                {
                    s.Logout(UnitOfWork.Token);
                });
            }
            else
            {
                UnitOfWork.ExecuteOnServer(s =>
                {
                    s.Logout(token);
                });
            }
        }

        /// <summary>
        /// Gets the remaining time of a session
        /// </summary>
        /// <returns>
        /// The time in seconds until the session times out.
        /// </returns>
        public int GetRemainingSessionTime()
        {
            // This stays 0 if the server call returns without setting it. The factory treats 0 as
            // an expired session.
            int ret = 0;
            UnitOfWork.ExecuteOnServer(s =>
            {
                ret = s.GetRemainingSessionTime();
            });

            return ret;
        }


        /// <summary>
        /// Creates a given update job for an ACE / ACI package
        /// </summary>
        /// <param name="job">Parameterized update job object</param>
        /// <returns>The jobId of the job</returns>
        public long Update(UpdateJob job)
        {
            long id = 0;
            UnitOfWork.ExecuteOnServer(s => {
                id = s.Update(job);
            });
            return id;
        }

        /// <summary>
        /// Retries a given retry job for an ACE / ACI package
        /// </summary>
        /// <param name="job">Parameterized retry job object</param>
        /// <returns>The jobId of the job</returns>
        public long Retry(RetryJob job)
        {
            long id = 0;
            UnitOfWork.ExecuteOnServer(s => id = s.Retry(job));
            return id;
        }

        /// <summary>
        /// Cancels a job for a given ACE / ACI package
        /// </summary>
        /// <param name="job">Parameterized cancel job object</param>
        /// <returns>The jobId of the cancel job</returns>
        public long Cancel(CancelJob job)
        {
            long id = 0;
            UnitOfWork.ExecuteOnServer(s => id = s.Cancel(job));
            return id;
        }

        /// <summary>
        /// Get Jobproperties for a given job. To get properties of a running job, set jobId to 0 for session instance identification
        /// </summary>
        /// <param name="jobId">A valid and / or running job id</param>
        /// <returns>Array of job properties</returns>
        public Property[] GetJobProperties(long jobId)
        {
            // This is null unless the server call assigns it. For a session-bound job, jobId 0 is
            // passed through unchanged.
            Property[] properties = default(Property[]);
            UnitOfWork.ExecuteOnServer(s => properties = s.GetJobProperties(jobId));
            return properties;
        }


        /// <summary>
        /// Saves job properties to a running job. To store properties of a running job, set jobId to 0 for session instance identification
        /// </summary>
        /// <param name="properties">Array of job properties</param>
        public void SaveJobProperties(Property[] properties)
        {
            UnitOfWork.ExecuteOnServer(s => s.SaveJobProperties(properties));
        }

        /// <summary>
        /// Deletes job properties to a running job. To delete properties of a running job, set jobId to 0 for session instance identification
        /// </summary>
        /// <param name="properties">Array of job properties</param>
        public void DeleteJobProperties(Property[] properties)
        {
            UnitOfWork.ExecuteOnServer(s => s.DeleteJobProperties(properties));
        }


        /// <summary>
        /// Returns currently not finished jobs triggered by given initiator.
        /// </summary>
        /// <param name="initiatorName">initiator of the jobs to retrieve</param>
        /// <returns>Array of jobstatus informations</returns>
        public JobStatus[] GetRunningJobs(string initiatorName)
        {
            JobStatus[] status = default(JobStatus[]);
            UnitOfWork.ExecuteOnServer(s =>
            {
                status = s.GetRunningJobs(initiatorName);
            });
            return status;
        }

        /// <summary>
        /// Gets the job informations for specific job id
        /// </summary>
        /// <param name="jobId">id of the job</param>
        /// <returns>Job status information.</returns>
        public JobStatus GetJobById(long jobId)
        {
            JobStatus job = null;
            UnitOfWork.ExecuteOnServer(s =>
            {
                job = s.GetJobById(jobId);
            });
            return job;
        }

        /// <summary>
        /// Gets the job informations for specific date range
        /// </summary>
        /// <param name="initiatorName">initiator of the jobs to retrieve</param>
        /// <param name="from">start date of the jobs to retrieve</param>
        /// <param name="to">end date of the jobs to retrieve</param>
        /// <returns>Joblist or an empty array.</returns>
        public JobStatus[] GetFinishedJobs(string initiatorName, DateTime @from, DateTime to)
        {
            JobStatus[] status = default(JobStatus[]);
            UnitOfWork.ExecuteOnServer(s =>
            {
                status = s.GetFinishedJobs(initiatorName, from, to);
            });
            return status;
        }

        /// <summary>
        /// Gets a chuncked and filterd list of report status responses
        /// </summary>
        /// <param name="filterExpression">Expression which jobs to retrieve</param>
        /// <param name="orderExpressions">Define ordering and direction</param>
        /// <param name="pageSize">Defines result pagin size.</param>
        /// <param name="pageIndex"> Defines pagin offset.</param>
        /// <returns>Status report information with the given parameters</returns>
        public ReportStatus GetCachedJobs(Expression filterExpression, SortExpression[] orderExpressions, int pageSize, int pageIndex)
        {
            var ret = default(ReportStatus);
            UnitOfWork.ExecuteOnServer(s =>
            {
                ret = s.GetCachedJobs(filterExpression, orderExpressions, pageSize, pageIndex);
            });
            return ret;
        }

        /// <summary>
        /// Adds execution update observer for specific job initiator.
        /// </summary>
        /// <param name="observerAddress">The observer endpoint address.</param>
        /// <param name="jobInitiator">The job initiator.</param>
        /// <param name="timeoutOnUnuseInSec">The timeout on unusable observer in sec.</param>
        /// <param name="timeoutOnErrorInSec">The timeout on error observer in sec.</param>
        public void AddObserver(string observerAddress, string jobInitiator, long timeoutOnUnuseInSec, long timeoutOnErrorInSec)
        {
            UnitOfWork.ExecuteOnServer(s =>
            {
                s.AddObserver(observerAddress, jobInitiator, timeoutOnUnuseInSec, timeoutOnErrorInSec);
            });
        }

        /// <summary>
        /// Removes execution update observer for specific job initiator.
        /// </summary>
        /// <param name="observerAddress">The observer endpoint address.</param>
        /// <param name="jobInitiator">The job initiator.</param>
        public void RemoveObserver(string observerAddress, string jobInitiator)
        {
            UnitOfWork.ExecuteOnServer(s =>
            {
                s.RemoveObserver(observerAddress, jobInitiator);
            });
        }

        /// <summary>
        /// Changes the observer address for specific job initiator.
        /// </summary>
        /// <param name="jobInitiator">The job initiator.</param>
        /// <param name="newObserverAddress">The new observer endpoint address.</param>
        /// <param name="oldObserverAddress">The old observer endpoint address.</param>
        public void ChangeObserverAddress(string jobInitiator, string oldObserverAddress, string newObserverAddress)
        {
            UnitOfWork.ExecuteOnServer(s =>
            {
                s.ChangeObserverAddress(jobInitiator, oldObserverAddress, newObserverAddress);
            });
        }

        /// <summary>
        /// Gets the observers.
        /// </summary>
        public Observer[] GetObservers()
        {
            Observer[] ret = null;
            UnitOfWork.ExecuteOnServer(s =>
            {
                ret = s.GetObservers();
            });

            return ret;
        }

        /// <summary>
        /// Gets the enums.
        /// </summary>
        public Enum[] GetEnums()
        {
            Enum[] enums = default(Enum[]);
            UnitOfWork.ExecuteOnServer(s => enums = s.GetEnums());
            return enums;
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            // This guard allows Dispose on a client whose UnitOfWork was never assigned. Calling
            // Dispose twice still reaches UnitOfWork.Dispose twice.
            if (UnitOfWork == null)
            {
                return;
            }
            UnitOfWork.Dispose();
        }


        /// <summary>
        /// Creates a given transfer job for any ACE / ACI package
        /// </summary>
        /// <param name="job">Parameterized transfer job object</param>
        /// <param name="profileOrTargetId">Profile or target id</param>
        /// <returns>The jobId of the job</returns>
        public long Transfer(TransferJob job, Guid profileOrTargetId,
            long jobParentId)
        {
            long id = 0;
            UnitOfWork.ExecuteOnServer(s =>
                id = s.Transfer(job, profileOrTargetId, jobParentId));
            return id;
        }


        /// <summary>
        /// Creates a given grab and transfer job for UFE packages using a profile or target. 
        /// </summary>
        /// <param name="job">Parameterized transfer job object</param>
        /// <param name="profileOrTargetId">Profile or target id</param>
        /// <returns>The jobId of the job</returns>
        public long Grab(GrabJob job, Guid profileOrTargetId,
            long jobParentId)
        {
            long id = 0;
            UnitOfWork.ExecuteOnServer(s => id = s.Grab(job, profileOrTargetId, jobParentId));
            return id;
        }

        /// <summary>
        /// Creates a given delete export package job for a ACE / ACI package
        /// </summary>
        /// <param name="job">Parameterized  delete export package job object</param>
        /// <returns>The jobId of the job</returns>
        public long DeleteMedia(DeleteMediaJob job, long jobParentId)
        {
            long id = 0;
            UnitOfWork.ExecuteOnServer(s => { id = s.DeleteMedia(job, jobParentId); });
            return id;
        }

        /// <summary>
        /// Creates a given job to move a file within the ACE/ACI storage location
        /// </summary>
        /// <param name="job">Parameterized move job object</param>
        /// <returns>The jobId of the job</returns>
        public long MoveFile(MoveFileJob job, long jobParentId)
        {
            long id = 0;
            UnitOfWork.ExecuteOnServer(s => { id = s.MoveFile(job, jobParentId); });
            return id;
        }

        /// <summary>
        /// Creates a given job to create metadata
        /// </summary>
        /// <param name="job">Parameterized create metadata job object</param>
        /// <returns>The jobId of the job</returns>
        public long CreateMetadata(CreateMetadataJob job, long jobParentId)
        {
            long id = 0;
            UnitOfWork.ExecuteOnServer(s => { id = s.CreateMetadata(job, jobParentId); });
            return id;
        }

        /// <summary>
        /// Creates a given job to create a reference by a metadata file
        /// </summary>
        /// <param name="job">Parameterized reference job object</param>
        /// <returns>The jobId of the job</returns>
        public long Reference(ReferenceJob job, long jobParentId)
        {
            long id = 0;
            UnitOfWork.ExecuteOnServer(s => { id = s.Reference(job, jobParentId); });
            return id;
        }

        /// <summary>
        /// Creates a given job to transfer a file the ACE/ACI package to a  target media (archive) 
        /// within the given profile 
        /// </summary>
        /// <param name="job">Parameterized transfer file job object</param>
        /// <param name="profileOrTargetId">A valid id of a profile or target media</param>
        /// <returns>The jobId of the job</returns>
        public long TransferFile(TransferFileJob job, Guid profileOrTargetId,
            long jobParentId)
        {
            long id = 0;
            UnitOfWork.ExecuteOnServer(s =>
                id = s.TransferFile(job, profileOrTargetId, jobParentId));
            return id;
        }
    }
}
