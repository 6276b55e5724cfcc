/*
 * Keeps a stored list of XServer records in step with servers found on the network and with SNMP
 * data, and hands out per-job connection reservations against them. Discovery and state-change
 * events from the network layer pass through SaveXServers or SaveXServer into
 * UpdateOrCreateXServer, which merges each server into an existing record or saves a new one;
 * discovered servers missing from a discovery pass are marked NotWorking.
 * TryReserveXServerConnection resolves each required XML server through GetXServer, which
 * refreshes SNMP, computes the busy flag and free connection count, and saves them. It then checks
 * and records the counts in _connectionReservations under _reservationLock, and
 * ReleaseReservedXServerConnection subtracts the same counts. A separate lock,
 * _lockGetDiscoveredXservers, keeps discovery saving and discovered-server reads from running at
 * the same time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Advise.Common.Tools.Logging;
using Advise.Core.EntityInterfaces;
using Advise.Core.XmlInterfaces;
using CSharpLinx;
using ProjectBase.Threading;
using ProjectBase.Utils;
using Advise.Core.Services;
using Advise.Core.XServerInterfaces;
using Advise.Common;
using Advise.Core.Exceptions;
using IXServer = Advise.Core.EntityInterfaces.IXServer;
using EXServerState = Advise.Core.EntityInterfaces.EXServerState;


namespace Advise.Logic.XServer
{
    public class XServerManager : IXServerManager
    {
        #region Fields

        /// <summary>
        /// Compared with the intra configuration's video codec in RefreshSnmpServerInfos; when they
        /// are equal, no intra encoder is added for the server.
        /// </summary>
        private const int VideoEncoderTypeNone = 199;

        private readonly IXServerService _service;
        private readonly IXServerNetwork _network;
        /// <summary>
        /// Used in RefreshSnmpServerInfos with the server object as key, so that two threads
        /// refreshing the same server create only one SNMP wrapper.
        /// </summary>
        private readonly Locker _locker = new Locker();

        /// <summary>
        /// Connections reserved so far per XML server, summed over all jobs holding a reservation.
        /// Entries are never removed; a fully released server stays in the map with a count of 0.
        /// </summary>
        private readonly Dictionary<IXmlXServer, int> _connectionReservations;
        private readonly object _reservationLock;

        /// <summary>
        /// Fallback maximum used by GetXServer when SNMP cannot supply counts. It stays 0 when the
        /// constructor gets a null wrapper, and then every such server comes out busy.
        /// </summary>
        private readonly int _xServerMaxConnection;

        /// <summary>
        /// From this Multicam version on, GetXServer subtracts one connection from the SNMP maximum
        /// before computing free connections.
        /// </summary>
        public static Version FirstMulticamVersionWithReservedConnection = new Version(12, 5);
        #endregion

        #region Properties

        /// <summary>
        ///     The <see cref="IXServerGigaAddressResolver" /> resolving automatic giga addresses.
        /// </summary>
        public IXServerGigaAddressResolver GigaAddressResolver { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Handlers are attached before Discover is called, so servers reported by that first
        /// discovery reach SaveXServers. Specified servers still marked NotWorking in the store are
        /// then refreshed directly from the network by MTPC address.
        /// </summary>
        public XServerManager(IXServerService service, IXServerNetwork network, Wrapper<int> xServerMaxConnection)
        {
            _reservationLock = new object();
            _connectionReservations = new Dictionary<IXmlXServer, int>();

            _service = service;

            if (xServerMaxConnection != null)
            {
                _xServerMaxConnection = xServerMaxConnection.Object;
            }

            // Must be set before Discover, because the discovery handler locks on this object and
            // a lock on null throws.
            _lockGetDiscoveredXservers = new object();
            _network = network;
            GigaAddressResolver = new XServerGigaAddressResolver(this);

            _network.ServersDiscovered += _network_OnServersDiscovered;
            _network.ServerStateChanged += _network_ServerStateChanged;
            _network.Discover();

            _service.GetXServers()
                .Where(x => x.Specified && x.State == EXServerState.NotWorking)
                .ToList()
                .ForEach(RefreshLinxServerInfos);
        }

        #endregion

        #region Network events

        /// <summary>
        /// A single server changing state is saved through the same merge path as discovery. Other
        /// servers are not marked NotWorking here, and the discovery lock is not taken.
        /// </summary>
        private void _network_ServerStateChanged(object sender, EventArgs<CSharpLinx.IXServer> e)
        {
            SaveXServer(e.Args);
        }

        /// <summary>
        /// A full discovery pass: every reported server is saved, and discovered servers missing
        /// from the pass are demoted inside SaveXServers.
        /// </summary>
        private void _network_OnServersDiscovered(object sender, EventArgs<CSharpLinx.IXServer[]> e)
        {
            LoggerHelper.Logger.LogInfo("XServers discovered");
            SaveXServers(e.Args);
        }
        #endregion

        #region IXServerManager Members

        /// <summary>
        ///     Tries to reserve xserver connection
        /// </summary>
        /// <param name="parameters">The XServer reservation parameters.</param>
        /// <returns>
        ///     If all XServer connections are available, returns true and reserve connection.
        ///     Otherwise, returns false and unavailable xservers are given in <see cref="XServerReservationInfo"/>.
        /// </returns>
        public bool TryReserveXServerConnection(XServerReservationParams parameters, out XServerReservationInfo infos)
        {
            // Requirements maps each XML server to the number of connections the job needs on it.
            var jobId = parameters.JobId;
            var requirements = parameters.Requirements;
            var estimatedConnectionUsedCount = parameters.EstimatedConnectionUsedCount;
            var unavailableServers = parameters.UnavailableServers;
            // Filled only by the capacity check below, so on the early "already busy" return it is
            // still empty and the reason appears only in the trace.
            var unavailableDueToReservationServers = new List<IXServer>();
            var trace = new List<string>();
            string message;

            // we must refreh the servers each time
            var realConnectionRequirements = new Dictionary<IXmlXServer, IXServer>();

            // Computing real connection requirements.
            foreach (var xmlServer in requirements)
            {
                Tuple<int, int> reservationInfo;
                // Item1 is passed to GetXServer as the estimated number of connections in use. The
                // check below uses Item2. A server without an estimate counts none.
                estimatedConnectionUsedCount.TryGetValue(xmlServer.Key, out reservationInfo);
                var encoderCount = reservationInfo?.Item1 ?? 0;

                // GetXServer queries SNMP and saves the record, so every reservation attempt
                // refreshes each required server before checking it.
                var server = GetXServer(xmlServer.Key, encoderCount);
                // An unknown server is only logged. It is still added to the map below with a null
                // value, and the capacity check skips it, so the job is not blocked by it.
                if (server == null)
                {
                    message = string.Format("One of the XServer required for job '{0}' is unknown: (gigE ='{1}'). Won't be able to check connection usage.", jobId, xmlServer.Key.GigaAddress1);
                    trace.Add(message);
                    LoggerHelper.Logger.LogDebug(message);
                }

                // A server listed by the caller as unavailable stops the whole reservation at
                // once, before any count is checked or recorded.
                if (unavailableServers.Contains(server))
                {
                    message = string.Format("Could not reserve connection for job '{0}': server '{1}' (gigE ='{2}') already busy.", jobId, server.Name, server.GigaAddress1);
                    trace.Add(message);
                    LoggerHelper.Logger.LogDebug(message);
                    infos = new XServerReservationInfo(unavailableDueToReservationServers, trace);
                    return false;
                }
                // Stored even when null, so the second pass can index the map by every requirement
                // key without a missing-key exception.
                realConnectionRequirements.Add(xmlServer.Key, server);
            }


            // Check and commit happen under one lock, so two jobs cannot both pass the check
            // against the same reserved counts.
            lock (_reservationLock)
            {
                foreach (var currentRequirement in requirements)
                {
                    // check if the requirement is possible
                    var server = realConnectionRequirements[currentRequirement.Key];
                    Tuple<int, int> reservationInfo;
                    estimatedConnectionUsedCount.TryGetValue(currentRequirement.Key, out reservationInfo);
                    // Unlike the resolution pass above, this uses Item2 as extra demand on top of
                    // the requirement.
                    var encoderCount = reservationInfo?.Item2 ?? 0;
                    
                    int alreadyReservedConnectionCountForThisServer;
                    if(!_connectionReservations.TryGetValue(currentRequirement.Key, out alreadyReservedConnectionCountForThisServer))
                    {
                        alreadyReservedConnectionCountForThisServer = 0;
                    }
                    // Null entries are servers that could not be resolved; they are not checked,
                    // yet they still get a reservation recorded below.
                    if (server != null)
                    {
                        // Example: with 4 free connections, 1 already reserved and an Item2 of 1,
                        // a requirement of 2 passes (4 < 4 is false). A requirement of 3 fails (4
                        // < 5), as does any busy server.
                        if (server.IsBusy
                            || (server.AvailableConnectionCount < ( currentRequirement.Value + alreadyReservedConnectionCountForThisServer + encoderCount)))
                        {
                            unavailableDueToReservationServers.Add(server);
                        }
                    }
                }

                // All or nothing: if any server fails, no count is recorded for any server of this
                // job.
                if (unavailableDueToReservationServers.Any())
                {

                    foreach (var unavailableDueToReservationServer in unavailableDueToReservationServers)
                    {
                        message = string.Format("Could not reserve connection for job '{0}': server '{1}' (gigE ='{2}') has not enough connection available.", jobId, unavailableDueToReservationServer.Name, unavailableDueToReservationServer.GigaAddress1);
                        LoggerHelper.Logger.LogDebug(message);
                        trace.Add(message);
                    }
                    infos = new XServerReservationInfo(unavailableDueToReservationServers, trace);
                    return false;
                }

                // Adds this job's counts to whatever other jobs already hold, creating an entry on
                // first use.
                foreach (var currentRequirement in requirements)
                {
                    int reservedConnetionCount;
                    if (!_connectionReservations.TryGetValue(currentRequirement.Key, out reservedConnetionCount))
                    {
                        _connectionReservations.Add(currentRequirement.Key, currentRequirement.Value);
                    }
                    else
                    {
                        var newConnectionCount = reservedConnetionCount + currentRequirement.Value;
                        _connectionReservations[currentRequirement.Key] = newConnectionCount;
                    }
                }

            }
            message = string.Format("XServer connections for job '{0}' has been successfully reserved.", jobId);
            trace.Add(message);
            LoggerHelper.Logger.LogDebug(message);

            infos = new XServerReservationInfo(unavailableDueToReservationServers, trace);
            return true;
        }


        /// <summary>
        ///     Releases all reserved connection for job
        /// </summary>
        /// <param name="parameters">The XServer reservation parameters.</param>
        public void ReleaseReservedXServerConnection(XServerReservationParams parameters)
        {
            // Callers must pass the same requirements used to reserve, since the counts are
            // subtracted key by key and the job id is used only for logging.
            var jobId = parameters.JobId;
            var requirements = parameters.Requirements;
            lock (_reservationLock)
            {
                foreach (var currentRequirement in requirements)
                {
                    int reservedConnetionCount;
                    // A server with no entry is logged and skipped, so releasing twice does not
                    // throw.
                    if (!_connectionReservations.TryGetValue(currentRequirement.Key, out reservedConnetionCount))
                    {
                        LoggerHelper.Logger.LogError("XServer Manager: trying to release an unexisting reservation for server: " + currentRequirement.Key);
                        continue;
                    }

                    var newConnectionCount = reservedConnetionCount - currentRequirement.Value;
                    // Clamped at zero. Example: 2 reserved and a release of 3 gives -1, which is
                    // logged and stored as 0.
                    if (newConnectionCount < 0)
                    {
                        var message = string.Format("XServer Manager: trying to release a reservation ({0}) for server '{1}' but only {2} reservation done!",
                            currentRequirement.Value, currentRequirement.Key, reservedConnetionCount);
                        LoggerHelper.Logger.LogError(message);
                        newConnectionCount = 0;
                    }
                    _connectionReservations[currentRequirement.Key] = newConnectionCount;
                }
            }

            LoggerHelper.Logger.LogDebug(string.Format("Reserved XServer connections for job '{0}' has been successfully released.", jobId));
        }

        /// <summary>
        /// Looks servers up by MTPC address first and narrows by giga 1, then giga 2. If that gives
        /// none, it falls back to giga 1, then giga 2. More than one match throws
        /// CannotIdentifyXServerException; no match returns null. Only discovered or specified
        /// servers are considered.
        /// </summary>
        public IXServer GetXServerFrom(string mtpcAddress, string gigaAddress1, string gigaAddress2)
        {
            var currentServers = new List<IXServer>();

            if (!String.IsNullOrEmpty(mtpcAddress))
            {
                currentServers = GetXServerByIpAddress(mtpcAddress, IpAddressType.Mtpc).ToList();
                if (currentServers.Count > 1)
                {
                    // The giga 1 filter is applied even when gigaAddress1 is empty, so it can
                    // narrow the list to zero and fall through to the giga address lookups.
                    currentServers = currentServers.Where(s => s.GigaAddress1 == gigaAddress1).ToList();
                }
                // Giga 2 is used to narrow only when it is given.
                if (currentServers.Count > 1 && !String.IsNullOrEmpty(gigaAddress2))
                {
                    currentServers = currentServers.Where(s => s.GigaAddress2 == gigaAddress2).ToList();
                }
                if (currentServers.Count > 1)
                {
                    throw new CannotIdentifyXServerException(mtpcAddress, gigaAddress1, gigaAddress2);
                }
                if (currentServers.Count == 1)
                {
                    return currentServers.FirstOrDefault();
                }
            }

            // Reached when no MTPC address was given, or when the MTPC lookup and its filters left
            // no candidate.
            if (currentServers.Count == 0)
            {
                currentServers = GetXServerByIpAddress(gigaAddress1, IpAddressType.Giga1).ToList();
                if (currentServers.Count == 0)
                {
                    // The giga 2 lookup runs only when the giga 1 lookup found nothing.
                    currentServers = GetXServerByIpAddress(gigaAddress2, IpAddressType.Giga2).ToList();
                }
                if (currentServers.Count == 0)
                {
                    return null;
                }
                // Narrowing by giga 2 also applies to several giga 1 matches.
                if (currentServers.Count > 1 && !String.IsNullOrEmpty(gigaAddress2))
                {
                    currentServers = currentServers.Where(s => s.GigaAddress2 == gigaAddress2).ToList();
                }
                if (currentServers.Count > 1)
                {
                    throw new CannotIdentifyXServerException(mtpcAddress, gigaAddress1, gigaAddress2);
                }
                return currentServers.FirstOrDefault();
            }

            return null;
        }

        public IXServer GetXServerFrom(IXmlXServer xmlServer)
        {
            // Null input gives null instead of an exception.
            if (xmlServer == null)
            {
                return null;
            }

            return GetXServerFrom(xmlServer.MTPCAddress, xmlServer.GigaAddress1, xmlServer.GigaAddress2);
        }
        
        
        /// <summary>
        ///     Check if an xserver exists in the database.
        ///     If it does updates all its values.
        /// </summary>
        /// <param name="server">The xml represention of the server.</param>
        /// <returns>The corresponding <see cref="IXServer" /></returns>
        public IXServer GetXServer(IXmlXServer server)
        {
            // Passing 0 means SNMP's used count alone decides the free connections, since the
            // larger of the two is taken.
            return GetXServer(server, 0);
        }

        /// <summary>
        /// Resolves the XML server to a stored record, refreshes its SNMP data and sets IsBusy and
        /// AvailableConnectionCount from it. If SNMP is unusable, it uses the configured maximum
        /// minus the estimate instead. The updated record is saved and returned, or null if no
        /// record matches.
        /// </summary>
        public IXServer GetXServer(IXmlXServer server, int estimatedConnectionUsed)
        {
            IXServer iXServer;
            if (!TryGetXServer(server, out iXServer))
            {
                return null;
            }

            // This also creates the SNMP wrapper when missing, which the reads below depend on.
            RefreshSnmpServerInfos(iXServer);
            string message;
            bool isBusy = false;
            int availableConnectionCount = 0;
            var isXServerUnavailable = false;
            
            if (iXServer.SnmpWrapper.State != Advise.Core.XServerInterfaces.EXServerState.Avail)
            {
                // Let's try BFG style, i.e. get the available connections through manager.
                isXServerUnavailable = true;
            }
            else
            {
                // A server is busy from link state only when both giga addresses are configured
                // and both links are down. A server with a single configured address never becomes
                // busy here.
                if (!string.IsNullOrEmpty(server.GigaAddress1) && IsGigabitStateDown(iXServer.SnmpWrapper.GigabitState1)
                    && !string.IsNullOrEmpty(server.GigaAddress2) && IsGigabitStateDown(iXServer.SnmpWrapper.GigabitState2))
                {
                    isBusy = true;
                }

                int reservedConnection = 0;
                if (iXServer.SnmpWrapper.MulticamVersion != null
                    && iXServer.SnmpWrapper.MulticamVersion >= FirstMulticamVersionWithReservedConnection)
                {
                    reservedConnection = 1;
                }   

                if (!iXServer.SnmpWrapper.HasLatestMulticamVersion)
                {
                    message = string.Format("XServer Manager could not retrieve all the information through SNMP (probably very old version of multicam). Server: '{0}'", iXServer);
                    LoggerHelper.Logger.LogError(message);
                    isXServerUnavailable = true;
                }
                else
                {
                    var maxConnection = iXServer.SnmpWrapper.MaxConnections - reservedConnection;

                    // The record's MaxConnection keeps the maximum after the reserved connection
                    // is subtracted.
                    iXServer.MaxConnection = maxConnection;

                    var greaterCount = estimatedConnectionUsed > iXServer.SnmpWrapper.UsedConnections
                        ? estimatedConnectionUsed
                        : iXServer.SnmpWrapper.UsedConnections;

                    availableConnectionCount = maxConnection - greaterCount;
                    
                    if (availableConnectionCount > iXServer.SnmpWrapper.AvailableConnections)
                    {
                        availableConnectionCount = iXServer.SnmpWrapper.AvailableConnections;
                    }

                    // A zero or negative result marks the server busy. A negative count is stored
                    // as is.
                    if (availableConnectionCount <= 0)
                    {
                        isBusy = true;
                        message = string.Format(CultureInfo.InvariantCulture, "XServer has no connection available: {0} used connections (SNMP): {1}, used connections (estimated): {2} / max connection (SNMP): {3}, available connection (SNMP): {4}",
                            iXServer.MTPCAddress, iXServer.SnmpWrapper.UsedConnections, estimatedConnectionUsed, maxConnection, iXServer.SnmpWrapper.AvailableConnections);
                        LoggerHelper.Logger.LogInfo(message);
                    }

                    message = string.Format("Xserver: busy: {0}, gig1: {1} (state: {2}), gi2: {3} (state: {4}), state: {5}, lastestMulticam: {6}, UsedConnections (SNMP): {7}, Used Connections (estimated): {8},  MaxConnections (SNMP): {9}, multicam version: {10}.",
                        isBusy,
                        server.GigaAddress1 ?? "NULL",
                        iXServer.SnmpWrapper.GigabitState1,
                        server.GigaAddress2 ?? "NULL",
                        iXServer.SnmpWrapper.GigabitState2,
                        iXServer.SnmpWrapper.State,
                        iXServer.SnmpWrapper.HasLatestMulticamVersion,
                        iXServer.SnmpWrapper.UsedConnections,
                        estimatedConnectionUsed,
                        iXServer.SnmpWrapper.MaxConnections,
                        iXServer.SnmpWrapper.MulticamVersion);
                    LoggerHelper.Logger.LogDebug(message);
                }
            }

            // Reached when the SNMP state is not Avail or the Multicam version lacks full SNMP
            // data. Example: configured max 6 and an estimate of 6 give 0, so the server is busy.
            if (isXServerUnavailable)
            {

                // trying the BFG way...
                availableConnectionCount = _xServerMaxConnection - estimatedConnectionUsed;
                if (availableConnectionCount <= 0)
                {
                    isBusy = true;
                    message = string.Format(CultureInfo.InvariantCulture, "XServer has no connection available (estimated without SNMP): used connections (estimated): {0} / max connection (Config): {1}.",
                        estimatedConnectionUsed, _xServerMaxConnection);
                    LoggerHelper.Logger.LogInfo(message);
                }
                else
                {
                    message = string.Format("Xserver: busy: {0}, gig1: {1}, gi2: {2}, Used connections (estimated): {3}, MaxConnections (static): {4}",
                            isBusy,
                            server.GigaAddress1 ?? "NULL",
                            server.GigaAddress2 ?? "NULL",
                            estimatedConnectionUsed,
                            _xServerMaxConnection);
                    LoggerHelper.Logger.LogDebug(message);
                }

            }
           
            // TryReserveXServerConnection reads these two values right after this call, so they
            // must be set before the save.
            iXServer.IsBusy = isBusy;
            iXServer.AvailableConnectionCount = availableConnectionCount;

            _service.SaveXServer(iXServer);

            return iXServer;
        }

        /// <summary>
        ///     Updates an existing <see cref="IXServer" /> if it already exists, creates one otherwise.
        /// </summary>
        /// <param name="server">The <see cref="IXServer" /> to update or create</param>
        /// <returns>a <see cref="IXServer" /> with the updated values.</returns>
        public IXServer UpdateOrCreateXServer(IXServer server)
        {
            // unspecified server are not editable nor deletable from the UI.
            // they are created by the application when it finds new ones on the network
            if (server.Specified)
            {
                // MTPC matching is case-insensitive and takes the first match in the store.
                var serverWithTheMtpcIpAddress = GetXServerByMtpc(server.MTPCAddress);
                // Two specified records may not share an MTPC address. Sharing one with an
                // unspecified record is allowed; that record is taken over below.
                if (serverWithTheMtpcIpAddress != null && serverWithTheMtpcIpAddress.ID != server.ID && serverWithTheMtpcIpAddress.Specified)
                {
                    throw new DuplicateMtpcAddressException(String.Format("Server with MTPC address '{0}' has already been specified", server.MTPCAddress));
                }

                var currentExistingServer = GetXServerById(server.ID);
                if (currentExistingServer != null)
                {
                    // A server in a discovered state keeps its network-reported MTPC address; only
                    // undiscovered specified servers may change it.
                    if (IsDiscovered(currentExistingServer) && currentExistingServer.MTPCAddress != server.MTPCAddress)
                    {
                        throw new CannotUpdateMtpcAddressException(String.Format("Cannot update MTPC address on discovered server '{0}'", server.ID));
                    }
                }

                if (serverWithTheMtpcIpAddress != null && !serverWithTheMtpcIpAddress.Specified)
                {
                    //server was discovered by the application but was not manually specified
                    //since it was typed, we set specified=true
                    serverWithTheMtpcIpAddress.Specified = true;
                }

                // at this point, serverWithTheMtpcIpAddress is null (server doesn't exist in database) 
                // or it was an unspecified server that we set to specified.
                var serverToUpdate = serverWithTheMtpcIpAddress ?? server;

                // When an existing record is taken over, the argument's own field values are not
                // copied onto it. The network refresh fills them, and the save runs even if the
                // refresh failed and only set the state to NotAvailable.
                RefreshLinxServerInfos(serverToUpdate);
                _service.SaveXServer(serverToUpdate);
                return serverToUpdate;

            }
            
            // We are editing an unspecified server.
            // ID property is not reliable anymore. We cannot edit directly, we have to redirect
            // to the correct entry in database
            var existingXServers = _service.GetXServers().ToList();
            // Matching by serial number comes first because serials stay stable when addresses or
            // state change. MTPC is the fallback.
            var xServerFound = existingXServers.FirstOrDefault(x => string.Equals(x.SerialNumber, server.SerialNumber, StringComparison.InvariantCultureIgnoreCase))
                // If the state change, or the addresses change, the serial number is unchanged.
                ?? existingXServers.FirstOrDefault(x => string.Equals(x.MTPCAddress, server.MTPCAddress, StringComparison.InvariantCultureIgnoreCase));

            if (xServerFound != null)
            {
                // We edit the server that was found in database, not the value given as parameter
                // We distinguish giga 1 from giga 2 ...
                xServerFound.GigaAddress1 = server.GigaAddress1;
                xServerFound.GigaAddress2 = server.GigaAddress2;
                // mtpc if need be!
                xServerFound.MTPCAddress = server.MTPCAddress;
                xServerFound.Name = server.Name;
                xServerFound.IVersion = server.IVersion;
                // The found record's Specified flag is left as is, so a user-specified server seen
                // by discovery stays specified while taking the network addresses and state.
                xServerFound.State = server.State;
            }
            else
            {
                // That shouldn't happen. Unspecified servers coming from the discovery process 'should' have the serial number.
                // Just in case.
                xServerFound = server;
            }


            _service.SaveXServer(xServerFound);
            return xServerFound;
        }

        /// <summary>
        ///     Discover network servers.
        /// </summary>
        public void Discover()
        {
            // The results arrive later through the ServersDiscovered event, not as a return value.
            _network.Discover();
        }

        public void RefreshEncoder(IXServer server)
        {
            if (server == null)
            {
                return;
            }

            // Refreshes SNMP data and the encoder list only. Busy state and connection counts are
            // not recomputed or saved here.
            RefreshSnmpServerInfos(server);
        }
        readonly object _lockGetDiscoveredXservers;

        /// <summary>
        /// Allow to get xservers that were discovered on the network.
        /// This method blocks until refresh of xservers status is done.
        /// </summary>
        /// <returns>List of all discovered xservers on the network</returns>
        public IEnumerable<IXServer> GetDiscoveredXservers()
        {
            // Blocks while SaveXServers holds the same lock, so callers never see a discovery pass
            // half applied.
            lock (_lockGetDiscoveredXservers)
            {
                return FilterDiscoveredXservers(_service.GetXServers().ToList());
            }
        }

        public IEnumerable<IXServer> GetDiscoveredOrSpecifiedXservers()
        {
            // The store is read before the lock is taken, so this list can predate a discovery
            // pass running at the same time.
            var serverList = _service.GetXServers().ToList();
            lock (_lockGetDiscoveredXservers)
            {
                // Union removes duplicates, so a server that is both discovered and specified
                // appears once.
                return FilterDiscoveredXservers(serverList).Union(serverList.Where(s => s.Specified));
            }
        }

        public DateTime GetLastDiscoverTime()
        {
            return _network.GetLastDiscoverTime();
        }

        public void DeleteXServer(IXServer server)
        {
            if (server == null)
            {
                throw new ArgumentNullException("server");
            }

            // Only specified servers can be deleted; unspecified ones exist only because discovery
            // found them.
            if (!server.Specified)
            {
                throw new InvalidOperationException("Auto-discovered XServer cannot be deleted. ");
            }

            // A server still seen on the network is not removed; it is turned back into an
            // unspecified record through the merge path, so discovery keeps showing it.
            if (IsDiscovered(server))
            {
                server.Specified = false;
                UpdateOrCreateXServer(server);
            }
            else
            {
                _service.DeleteXServer(server);
            }
        }

        public IXServer GetXServerById(int id)
        {
            // The first record with the ID, or null if there is none.
            return _service.GetXServers().FirstOrDefault(s => s.ID == id);
        }

        public IXServer GetXServerByMtpc(string mtpc)
        {
            return
                _service.GetXServers()
                    .FirstOrDefault(
                        s => String.Equals(s.MTPCAddress, mtpc, StringComparison.InvariantCultureIgnoreCase));
        }

        public IXServer CreateXServer()
        {
            return _service.CreateServer();
        }

        #endregion

        private enum IpAddressType { Mtpc, Giga1, Giga2 };

        /// <summary>
        /// Standby and MCTL count as down, the same as Down, for the busy check in GetXServer.
        /// </summary>
        private static bool IsGigabitStateDown(EXServerGigabitState gigabitState)
        {
            return gigabitState == EXServerGigabitState.Down
                   || gigabitState == EXServerGigabitState.Standby
                   || gigabitState == EXServerGigabitState.MCTL;
        }

        /// <summary>
        /// Queries the store by one kind of address, then keeps only servers in a discovered state
        /// plus specified ones, without duplicates.
        /// </summary>
        private IEnumerable<IXServer> GetXServerByIpAddress(string ipAddress, IpAddressType addr)
        {
            IEnumerable<IXServer> currentServers = new List<IXServer>();
            switch (addr)
            {
                case IpAddressType.Mtpc:
                    currentServers = _service.GetXServerByMtpc(ipAddress);
                    break;
                case IpAddressType.Giga1:
                    currentServers = _service.GetXServerByGiga1(ipAddress);
                    break;
                case IpAddressType.Giga2:
                    currentServers = _service.GetXServerByGiga2(ipAddress);
                    break;
            }
            return FilterDiscoveredXservers(currentServers)
                .Union(currentServers.Where(s => s.Specified));
        }

        /// <summary>
        /// Pulls current addresses, name, serial, version and state from the network layer by MTPC
        /// address and saves them. A LinxException only sets the state to NotAvailable and does not
        /// save.
        /// </summary>
        private void RefreshLinxServerInfos(IXServer iServer)
        {
            try
            {
                var xServer = _network.GetOrAddServer(iServer.MTPCAddress);
                UpdateServer(iServer, xServer);
                _service.SaveXServer(iServer);
            }
            catch (LinxException)
            {
                iServer.State = EXServerState.NotAvailable;
            }
        }

        /// <summary>
        /// Succeeds only when GetXServerFrom finds exactly one server; ambiguity still throws from
        /// there.
        /// </summary>
        private bool TryGetXServer(IXmlXServer server, out IXServer xServer)
        {
            // first we try to get the xserver with the detailled (MTPC, GigA1, GigA2) informations given in parameter
            // Some product (EVOLUTION with 1 internal XSRV card for example) have no GigA1 address in static configuration,
            // sometimes the GigA1 address is not given in the XML.
            xServer = GetXServerFrom(server.MTPCAddress, server.GigaAddress1, server.GigaAddress2);
            return xServer != null;
        }
        
        private void RefreshSnmpServerInfos(IXServer server)
        {
            LoggerHelper.Logger.LogDebug("RefreshServerInfos Gig1: " + server.GigaAddress1 + ", Gig2: " + server.GigaAddress2);
            // Checked twice, outside and inside the per-server lock, so the common path takes no
            // lock and a race still creates one wrapper only.
            if (server.SnmpWrapper == null)
            {
                _locker.SynchronizeAction(server, () =>
                {
                    if (server.SnmpWrapper == null)
                    {
                        server.SnmpWrapper = _service.CreateXServerSnmpWrapper(server);
                    }
                });
            }
            
            // On success the encoder list is rebuilt from up to three configurations: intra, long
            // GOP and proxy. Each is matched by codec number against the known encoders and cloned
            // with the current resolution and interlacing.
            if (server.SnmpWrapper.RefreshSnmpInfos())
            {
                var xmlEncoders = new List<IXmlEncoder>();
                if (server.SnmpWrapper.AVInfo.IntraConfiguration.VideoCodec != VideoEncoderTypeNone)
                {
                    var intraEcnoder = _service.GetXServerEncoders().FirstOrDefault(e => e.TorbetorSrvAvChnVideoCodec == server.SnmpWrapper.AVInfo.IntraConfiguration.VideoCodec);
                    // A missing intra encoder is logged as an error; missing long GOP or proxy
                    // encoders below are skipped without a log.
                    if (intraEcnoder == null)
                    {
                        LoggerHelper.Logger.LogError("Could not find an encoder with torbetorSrvAvChnVideoCodec : " + server.SnmpWrapper.AVInfo.IntraConfiguration.VideoCodec + " XServer MTPC: " + server.MTPCAddress);
                    }
                    else
                    {
                        xmlEncoders.Add(intraEcnoder.XmlEncoder.CloneWith(server.SnmpWrapper.AVInfo.IntraConfiguration, server.SnmpWrapper.AVInfo.VideoResolution, server.SnmpWrapper.AVInfo.Interlaced));
                    }

                }

                var longGopEncoder = _service.GetXServerEncoders().FirstOrDefault(e => e.TorbetorSrvAvChnVideoCodec == server.SnmpWrapper.AVInfo.LongGopConfiguration.VideoCodec);
                if (longGopEncoder != null)
                {
                    xmlEncoders.Add(longGopEncoder.XmlEncoder.CloneWith(server.SnmpWrapper.AVInfo.LongGopConfiguration, server.SnmpWrapper.AVInfo.VideoResolution, server.SnmpWrapper.AVInfo.Interlaced));
                }

                var proxyEncoder = _service.GetXServerEncoders().FirstOrDefault(e => e.TorbetorSrvAvChnVideoCodec == server.SnmpWrapper.AVInfo.ProxyConfiguration.VideoCodec);
                if (proxyEncoder != null)
                {
                    xmlEncoders.Add(proxyEncoder.XmlEncoder.CloneWith(server.SnmpWrapper.AVInfo.ProxyConfiguration, server.SnmpWrapper.AVInfo.VideoResolution, server.SnmpWrapper.AVInfo.Interlaced));
                }

                // Replaces the previous encoders, so a configuration with no known codec drops its
                // encoder from the server.
                server.ClearAndAddEncoders(xmlEncoders);
            }
            else
            {
                // A failed refresh clears encoders only when SNMP reports NotWorking; in other
                // states the previous list is kept.
                if (server.SnmpWrapper.State == Advise.Core.XServerInterfaces.EXServerState.NotWorking)
                {
                    server.ClearEncoders();
                }
            }
        }

        #region Private Methods

        private void SaveXServers(IEnumerable<CSharpLinx.IXServer> servers)
        {
            // A null batch is ignored, which leaves every server's state as it was.
            if (servers == null)
            {
                return;
            }

            // Held for the whole pass; the nested GetDiscoveredXservers call takes the same lock
            // again, which a C# lock allows on the same thread.
            lock (_lockGetDiscoveredXservers)
            {
                // ToList forces every server to be saved before the demotion step compares against
                // the results.
                var currentServers = servers.Select(SaveXServer).ToList();

                // Set state to NOT_WORKING to all other servers
                GetDiscoveredXservers().Except(currentServers).ToList().ForEach(s =>
                {
                    s.State = EXServerState.NotWorking;
                    
                });

                // xservers that have not been discovered are not authorized (duplicates)
                // but if the user has specified a xserver and it has not been discovered
                // we display a special color in UI
                var xserversNotDiscovered = _service.GetXServers().Where(x => x.Specified && x.State == EXServerState.NotWorking);
                xserversNotDiscovered.ToList().ForEach(RefreshLinxServerInfos);
            }
        }

        private IXServer SaveXServer(CSharpLinx.IXServer linxServer)
        {
            // A new entity is filled from network data and merged through UpdateOrCreateXServer,
            // which returns the stored record when one matches.
            var iServer = _service.CreateServer();
            string adr = linxServer.Address;

            UpdateServer(iServer, linxServer);
            return UpdateOrCreateXServer(iServer);
        }

        /// <summary>
        /// Copies network data onto the entity; the Multicam version is copied only when present. A
        /// null network server leaves the entity unchanged.
        /// </summary>
        private static void UpdateServer(IXServer iServer, CSharpLinx.IXServer linxServer)
        {
            if (linxServer != null)
            {
                iServer.MTPCAddress = linxServer.Address;
                iServer.GigaAddress1 = linxServer.GigaAddress1;
                iServer.GigaAddress2 = linxServer.GigaAddress2;
                iServer.Name = linxServer.Name;
                iServer.SerialNumber = linxServer.SerialNumber.ToString();
                if (linxServer.MulticamVersion != null)
                {
                    iServer.IVersion = linxServer.MulticamVersion;
                }

                // The state is mapped by enum member name, so a network state name missing from
                // EXServerState makes Enum.Parse throw ArgumentException.
                iServer.State = (EXServerState)Enum.Parse(typeof(EXServerState), linxServer.State.ToString());
                
            }
        }

        private IEnumerable<IXServer> FilterDiscoveredXservers(IEnumerable<IXServer> servers)
        {
            // Materialized at once, so later changes to the source do not change the result.
            return servers.Where(IsDiscovered).ToList();
        }

        /// <summary>
        /// Depends on the declared order of EXServerState: only states strictly between NotWorking
        /// and NotAvailable count as discovered.
        /// </summary>
        private bool IsDiscovered(IXServer server)
        {
            return server.State > EXServerState.NotWorking
                   && server.State < EXServerState.NotAvailable;
        }

        
        #endregion
    }
}
