namespace Advise.Core.EntityInterfaces
{
    /// <summary>
    /// A stored job.
    /// </summary>
    public interface IJob
    {
        long ID { get; }

        bool HasBeenSent { get; }

        /// <summary>
        /// The object to lock on for the job and the jobs it belongs to.
        /// </summary>
        object GetRootSyncObject();
    }

    public enum EPropertyEntityType
    {
        eEntityXmlValueType
    }

    public interface IVersionable
    {
        byte[] Version { get; set; }
    }

    /// <summary>
    /// Kind of a scan folder; the serializers need a value for the default.
    /// </summary>
    public enum EScanFolderType
    {
        Default
    }
}

namespace Advise.Core.EntityInterfaces
{
    using System;
    using System.Collections.Generic;
    using Advise.Core.XmlInterfaces;
    using Advise.Core.XServerInterfaces;

    /// <summary>
    /// A stored video server (XServer): discovered on the network, or specified by a user.
    /// </summary>
    public interface IXServer
    {
        int ID { get; }

        string Name { get; set; }

        string MTPCAddress { get; set; }

        string GigaAddress1 { get; set; }

        string GigaAddress2 { get; set; }

        string SerialNumber { get; set; }

        Version IVersion { get; set; }

        EXServerState State { get; set; }

        bool Specified { get; set; }

        bool IsBusy { get; set; }

        int AvailableConnectionCount { get; set; }

        int MaxConnection { get; set; }

        IXServerSnmpWrapper SnmpWrapper { get; set; }

        void ClearAndAddEncoders(IEnumerable<IXmlEncoder> encoders);

        void ClearEncoders();
    }

    /// <summary>
    /// State of a stored server: the network states of the servers, between NotWorking (not seen
    /// by the last discovery) and NotAvailable (not answering); the states between them count as
    /// discovered.
    /// </summary>
    public enum EXServerState
    {
        NotWorking,
        Connected,
        Disconnected,
        Disconnecting,
        NotAvailable
    }

    /// <summary>
    /// An encoder a server can be configured with, known by its SNMP codec number.
    /// </summary>
    public interface IXServerEncoder
    {
        int TorbetorSrvAvChnVideoCodec { get; }

        IXmlEncoder XmlEncoder { get; }
    }
}
