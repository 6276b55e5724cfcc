using System;
using System.ServiceModel;
using Advise.Jobs;
using Advise.Jobs.Jobs;
using Advise.Jobs.Transfer;

namespace Fta.Services.Interfaces
{
    /// <summary>
    /// This contract uses its own service namespace, while its faults use the separate Status
    /// namespace, so changing either breaks clients built against it. Actions are fixed strings, so
    /// clients must send exactly "TransferFile" or "Cancel". ReplyAction "*" accepts any reply
    /// action. ServiceKnownType lets the serializer accept Job where the derived job type is
    /// declared.
    /// </summary>
    [ServiceContract(Namespace = "http://www.vendor.example/XMLSchema/Fta/Services/")]
    [XmlSerializerFormat(SupportFaults = true)]
    public interface IFtaJobService
    {
        /// <summary>
        /// Method that send a route command to the AdviseBroker
        /// </summary>
        /// <param name="job">is a extension class of Advise.Jobs.Job and contains a concrete transfer job</param>
        /// <param name="jobId">the job Id that will be transfer to the AdviseBroker</param>
        /// <param name="maxRunningDestinations">the max running destinations</param>
        [OperationContract(Action = "TransferFile", ReplyAction = "*")]
        [FaultContract(typeof(StatusType), Action = "TransferFile", Name = "Status", Namespace = "http://www.vendor.example/XMLSchema/Status/")]
        [XmlSerializerFormat(SupportFaults = true)]
        [ServiceKnownType(typeof(Job))]
        void TransferFile(TransferFileJob job, long jobId, int maxRunningDestinations);

        /// <summary>
        /// Method that sends a cancel job to the AdviseBroker
        /// </summary>
        /// <param name="job">a CancelJob object</param>
        /// <param name="jobId">the job id that will get cancelled</param>
        [OperationContract(Action = "Cancel", ReplyAction = "*")]
        [FaultContract(typeof(StatusType), Action = "Cancel", Name = "Status", Namespace = "http://www.vendor.example/XMLSchema/Status/")]
        [XmlSerializerFormat(SupportFaults = true)]
        [ServiceKnownType(typeof(Job))]
        void Cancel(CancelJob job, long jobId);
    }
}
