using System;
using System.Collections.Generic;
using Advise.Core.XmlInterfaces;
using IXServer = Advise.Core.EntityInterfaces.IXServer;

namespace Advise.Core.XServerInterfaces
{
    /// <summary>
    /// Registry of the video servers (XServers).
    /// </summary>
    public interface IXServerManager
    {
        IXServer GetXServerFrom(IXmlXServer xmlServer);

        IXServer GetXServerFrom(string mtpcAddress, string gigaAddress1, string gigaAddress2);
    }

    /// <summary>
    /// Fills the giga addresses a job leaves empty from the registry.
    /// </summary>
    public interface IXServerGigaAddressResolver
    {
        void ResolveGigaAddress(IXmlJobWithSourceAndTargets job);
    }

    public class ResolvingGigaAddressException : Exception
    {
        public ResolvingGigaAddressException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Live status of one server, read from its SNMP agent.
    /// </summary>
    public interface IXServerSnmpWrapper
    {
        /// <summary>
        /// True when the audio/video configuration changed.
        /// </summary>
        bool RefreshSnmpInfos();

        EXServerState State { get; }

        EXServerGigabitState GigabitState1 { get; }

        EXServerGigabitState GigabitState2 { get; }

        bool HasLatestMulticamVersion { get; }

        int UsedConnections { get; }

        int MaxConnections { get; }

        int AvailableConnections { get; }

        IAudioVideoInfo AVInfo { get; }

        Version MulticamVersion { get; }
    }

    /// <summary>
    /// SNMP state of a server: its agent answers (Avail, set as Ok) or not (NotWorking, set as
    /// Dead).
    /// </summary>
    public enum EXServerState
    {
        Avail,
        NotWorking,
        Ok = Avail,
        Dead = NotWorking
    }

    /// <summary>
    /// State of a gigabit link as the SNMP agent reports it.
    /// </summary>
    public enum EXServerGigabitState
    {
        Up = 1,
        Down = 2,
        Standby = 3,
        MCTL = 4
    }

    public interface IAudioVideoInfo
    {
        IEssenceVideoInfo IntraConfiguration { get; }

        IEssenceVideoInfo LongGopConfiguration { get; }

        IEssenceVideoInfo ProxyConfiguration { get; }

        bool? Interlaced { get; }

        EVideoResolution VideoResolution { get; }
    }

    /// <summary>
    /// Encoding of one essence: codec, bitrate, horizontal resolution, dual play.
    /// </summary>
    public interface IEssenceVideoInfo
    {
        int VideoCodec { get; }

        int BitRate { get; }

        int VideoHorRes { get; }

        bool? DualPlayEnabled { get; }
    }

    public enum EVideoResolution
    {
        Unknown,
        F720,
        Ntsc,
        Pal,
        HD1080,
        HD720
    }

    /// <summary>
    /// Connections a job needs on each server, with the estimate of connections in use (Item1 for
    /// the live status, Item2 for the check).
    /// </summary>
    public class XServerReservationParams
    {
        public long JobId { get; set; }

        public IDictionary<IXmlXServer, int> Requirements { get; set; }

        public IDictionary<IXmlXServer, Tuple<int, int>> EstimatedConnectionUsedCount { get; set; }

        public ICollection<IXServer> UnavailableServers { get; set; }
    }

    /// <summary>
    /// The servers that refused a reservation and the trace of the attempt.
    /// </summary>
    public class XServerReservationInfo
    {
        public XServerReservationInfo(List<IXServer> unavailableServers, List<string> trace)
        {
            UnavailableServers = unavailableServers;
            Trace = trace;
        }

        public List<IXServer> UnavailableServers { get; private set; }

        public List<string> Trace { get; private set; }
    }
}
