/*
 * Declares the job service's WCF contract: sign-in and sign-out, session time, creating and
 * steering jobs, job properties, job listings, observer registration and enum lookup. Clients
 * reach it through JobServiceClient, which forwards each call unchanged. A session begins with
 * Authenticate, whose string result is the token later calls carry. Every operation except Logout
 * declares the Status fault, so a client can catch FaultException<StatusType> for the service's
 * refusals.
 */
using Advise.Jobs.Jobs;
using Advise.Jobs.Transfer;
using System;
using System.ServiceModel;
using WCF.Expression.Model;
using Expression = WCF.Expression.Model.Expression;

namespace Advise.Jobs.Interfaces
{
    /// <summary>
    /// The central job service. Every operation but Authenticate and Logout needs the session
    /// token in the call's "Token" header; an unknown or expired token gives the Status fault with
    /// internal code "60002". Jobs travel as data contracts of their fields; the job model's base
    /// types name their derived types with KnownType. (Under Mono, XmlSerializerFormat cannot write
    /// an XmlInclude'd derived type inside operation parameters, and ServiceKnownType is ignored.)
    /// </summary>
    [ServiceContract(Namespace = "http://www.vendor.example/XMLSchema/AdvISE/Jobs/")]
    public interface IAdvISEJobService
    {
        /// <summary>
        /// The Status fault is declared with an explicit name and StatusType.StatusNamespace, so it
        /// is matched on the wire by that name rather than by the class name.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        string Authenticate(string username, string password);

        /// <summary>
        /// Takes the token as an argument rather than from the header, and declares no fault
        /// contract, so no typed Status fault is promised for it.
        /// </summary>
        [OperationContract]
        void Logout(string token);

        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        int GetRemainingSessionTime();

        /// <summary>
        /// Update, Retry and Cancel each take a job object of their own type and return a long;
        /// unlike the creating operations further down, they take no parent id.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        long Update(UpdateJob job);

        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        long Retry(RetryJob job);

        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        long Cancel(CancelJob job);

        /// <summary>
        /// Properties are read by job id, but saving and deleting take only the Property array,
        /// with no separate job id.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        Property[] GetJobProperties(long jobId);

        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        void SaveJobProperties(Property[] properties);

        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        void DeleteJobProperties(Property[] properties);

        /// <summary>
        /// Running jobs are filtered by initiator name only; finished jobs are filtered by
        /// initiator name and by the from and to DateTime values as well.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        JobStatus[] GetRunningJobs(string initiatorName);

        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        JobStatus GetJobById(long jobId);

        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        JobStatus[] GetFinishedJobs(string initiatorName, DateTime from, DateTime to);

        /// <summary>
        /// Paged query: filterExpression and orderExpressions use the WCF.Expression model,
        /// pageSize and pageIndex choose the page, and the answer comes back as one ReportStatus.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        ReportStatus GetCachedJobs(Expression filterExpression, SortExpression[] orderExpressions, int pageSize, int pageIndex);

        /// <summary>
        /// The observer operations also declare ObserverFault with its default name and namespace,
        /// so a client must be ready for two typed faults here.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        [FaultContract(typeof(ObserverFault))]
        void AddObserver(string observerAddress, string jobInitiator, long timeoutOnUnuseInSec, long timeoutOnErrorInSec);

        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        [FaultContract(typeof(ObserverFault))]
        void RemoveObserver(string observerAddress, string jobInitiator);

        /// <summary>
        /// Parameter order differs from AddObserver and RemoveObserver: jobInitiator comes first,
        /// then the old address and the new one.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        [FaultContract(typeof(ObserverFault))]
        void ChangeObserverAddress(string jobInitiator, string oldObserverAddress, string newObserverAddress);

        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        Observer[] GetObservers();

        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        Enum[] GetEnums();

        /// <summary>
        /// Transfer, Grab and TransferFile take a Guid named profileOrTargetId as well as
        /// jobParentId; the other creating operations take only the parent id.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        long Transfer(TransferJob job, Guid profileOrTargetId, long jobParentId);

        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        long Grab(GrabJob job, Guid profileOrTargetId, long jobParentId);

        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        long DeleteMedia(DeleteMediaJob job, long jobParentId);

        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        long MoveFile(MoveFileJob job, long jobParentId);

        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        long CreateMetadata(CreateMetadataJob job, long jobParentId);

        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        long Reference(ReferenceJob job, long jobParentId);

        [OperationContract]
        [FaultContract(typeof(StatusType), Name = "Status", Namespace = StatusType.StatusNamespace)]
        long TransferFile(TransferFileJob job, Guid profileOrTargetId, long jobParentId);
    }
}
