/*
 * Client-side proxy for the job service: a ClientBase over IAdvISEJobService in which every method
 * calls the same operation on the WCF channel with the same arguments and returns the result.
 * Nothing here is cached, checked or retried, so a Status or ObserverFault from the service
 * reaches the caller as the FaultException the channel raises. The proxy never adds the Token
 * header itself. A caller attaches it, for example inside an OperationContextScope, before any
 * call that needs it. The usual ClientBase lifetime applies: open, call, then Close, or Abort once
 * the channel has faulted.
 */
using Advise.Jobs.Jobs;
using Advise.Jobs.Transfer;
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using WCF.Expression.Model;
using Expression = WCF.Expression.Model.Expression;

namespace Advise.Jobs.Interfaces
{
    /// <summary>
    /// Proxy of <see cref="IAdvISEJobService"/>: each operation goes to the channel as it is.
    /// </summary>
    public class JobServiceClient : ClientBase<IAdvISEJobService>, IAdvISEJobService
    {
        /// <summary>
        /// Takes binding and address from the named endpoint configuration.
        /// </summary>
        public JobServiceClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        { }

        /// <summary>
        /// Uses the binding from the named endpoint configuration but replaces its address with
        /// remoteAddress.
        /// </summary>
        public JobServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        { }

        /// <summary>
        /// Builds the endpoint entirely in code, with no configuration entry needed.
        /// </summary>
        public JobServiceClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        { }

        public string Authenticate(string username, string password)
        {
            // The returned string is the session token that the later calls must carry in their
            // header.
            return Channel.Authenticate(username, password);
        }

        public void Logout(string token)
        {
            // The token travels here as an argument, not through the header.
            Channel.Logout(token);
        }

        public int GetRemainingSessionTime()
        {
            return Channel.GetRemainingSessionTime();
        }

        public long Update(UpdateJob job)
        {
            return Channel.Update(job);
        }

        public long Retry(RetryJob job)
        {
            return Channel.Retry(job);
        }

        public long Cancel(CancelJob job)
        {
            return Channel.Cancel(job);
        }

        public Property[] GetJobProperties(long jobId)
        {
            return Channel.GetJobProperties(jobId);
        }

        public void SaveJobProperties(Property[] properties)
        {
            Channel.SaveJobProperties(properties);
        }

        public void DeleteJobProperties(Property[] properties)
        {
            Channel.DeleteJobProperties(properties);
        }

        public JobStatus[] GetRunningJobs(string initiatorName)
        {
            return Channel.GetRunningJobs(initiatorName);
        }

        public JobStatus GetJobById(long jobId)
        {
            return Channel.GetJobById(jobId);
        }

        public JobStatus[] GetFinishedJobs(string initiatorName, DateTime from, DateTime to)
        {
            return Channel.GetFinishedJobs(initiatorName, from, to);
        }

        public ReportStatus GetCachedJobs(Expression filterExpression, SortExpression[] orderExpressions, int pageSize, int pageIndex)
        {
            // Filter, sort and paging values are sent as given; any range check on pageSize or
            // pageIndex is left to the receiving side.
            return Channel.GetCachedJobs(filterExpression, orderExpressions, pageSize, pageIndex);
        }

        public void AddObserver(string observerAddress, string jobInitiator, long timeoutOnUnuseInSec, long timeoutOnErrorInSec)
        {
            // Observer calls can fail with either a StatusType or an ObserverFault.
            Channel.AddObserver(observerAddress, jobInitiator, timeoutOnUnuseInSec, timeoutOnErrorInSec);
        }

        public void RemoveObserver(string observerAddress, string jobInitiator)
        {
            Channel.RemoveObserver(observerAddress, jobInitiator);
        }

        public void ChangeObserverAddress(string jobInitiator, string oldObserverAddress, string newObserverAddress)
        {
            // Argument order is initiator, old address, new address, whereas AddObserver and
            // RemoveObserver take the address first.
            Channel.ChangeObserverAddress(jobInitiator, oldObserverAddress, newObserverAddress);
        }

        public Observer[] GetObservers()
        {
            return Channel.GetObservers();
        }

        public Enum[] GetEnums()
        {
            return Channel.GetEnums();
        }

        public long Transfer(TransferJob job, Guid profileOrTargetId, long jobParentId)
        {
            // profileOrTargetId and jobParentId are passed through as they come; no default parent
            // id is filled in here.
            return Channel.Transfer(job, profileOrTargetId, jobParentId);
        }

        public long Grab(GrabJob job, Guid profileOrTargetId, long jobParentId)
        {
            return Channel.Grab(job, profileOrTargetId, jobParentId);
        }

        public long DeleteMedia(DeleteMediaJob job, long jobParentId)
        {
            return Channel.DeleteMedia(job, jobParentId);
        }

        public long MoveFile(MoveFileJob job, long jobParentId)
        {
            return Channel.MoveFile(job, jobParentId);
        }

        public long CreateMetadata(CreateMetadataJob job, long jobParentId)
        {
            return Channel.CreateMetadata(job, jobParentId);
        }

        public long Reference(ReferenceJob job, long jobParentId)
        {
            return Channel.Reference(job, jobParentId);
        }

        public long TransferFile(TransferFileJob job, Guid profileOrTargetId, long jobParentId)
        {
            return Channel.TransferFile(job, profileOrTargetId, jobParentId);
        }
    }
}
