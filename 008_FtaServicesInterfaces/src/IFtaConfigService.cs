using System;
using System.ServiceModel;
using Advise.Jobs;

namespace Fta.Services.Interfaces
{
    /// <summary>
    /// All operations use XmlSerializer, so the request and response types must stay shaped for
    /// System.Xml.Serialization and keep the XTAConfig namespace shared by the message classes.
    /// Each operation can return a StatusType fault instead of a result, so callers must handle a
    /// FaultException carrying that detail as well as the normal reply.
    /// </summary>
    [ServiceContract(Namespace = "http://www.vendor.example/XMLSchema/XTAConfig/")]
    [XmlSerializerFormat(SupportFaults = true)]
    public interface IFtaConfigService
    {
        /// <summary>
        /// this method will set up the send status message to AB
        /// </summary>
        /// <param name="request">contains a AdviseHostName (which is the same Advise hostname used in AB task config)</param>
        [OperationContract]
        [XmlSerializerFormat(SupportFaults = true)]
        [FaultContract(typeof(StatusType))]
        void Configure(ConfigureRequest request);

        /// <summary>
        /// this method unregisters the current AB for this FTA service
        /// </summary>
        /// <param name="adviseHostName">this is the Advise hostname used AB task config</param>
        [OperationContract]
        [XmlSerializerFormat(SupportFaults = true)]
        [FaultContract(typeof(StatusType))]
        void Release(String adviseHostName);

        /// <summary>
        /// Returns true if WCF is running, otherwise fault
        /// </summary>
        [OperationContract]
        [XmlSerializerFormat(SupportFaults = true)]
        [FaultContract(typeof(StatusType))]
        Boolean IsAlive();

        /// <summary>
        /// Returns current session id
        /// </summary>
        [OperationContract]
        [XmlSerializerFormat(SupportFaults = true)]
        [FaultContract(typeof(StatusType))]
        String GetCurrentSessionId();
    }
}
