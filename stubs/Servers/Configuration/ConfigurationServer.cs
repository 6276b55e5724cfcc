// Stands in for the central configuration server (not in the tree): serves, on 127.0.0.1 over
// basic HTTP, the operations of 002's IConfigurationService that the examples call (licence,
// scan folders, targets and their publication to groups, parameters, video servers), keeping
// what is saved in memory. A missing id gives ObjectDoesNotExistFault where the contract declares
// it (save, delete, publication); the by-id reads, which declare no such fault, answer nothing. A
// stale version gives ConcurrencyFault. There is never a valid licence.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Advise.Configuration.Common;

namespace Stubs.Servers.Configuration
{
    /// <summary>
    /// The served part of IConfigurationService: same contract name, namespace and operations.
    /// </summary>
    [ServiceContract(Name = "IConfigurationService", Namespace = "http://www.torbetor.tv/XMLSchema/Advise/Configuration/")]
    public interface IConfigurationServer
    {
        [OperationContract, XmlSerializerFormat]
        bool HasValidLicense();

        [OperationContract, XmlSerializerFormat]
        ScanFolderDto[] GetScanFolders(string supportedApiVersion);

        [OperationContract, XmlSerializerFormat]
        ScanFolderDto GetScanFolderById(Guid id, string supportedApiVersion);

        [OperationContract, XmlSerializerFormat, FaultContract(typeof(ObjectDoesNotExistFault)), FaultContract(typeof(ConcurrencyFault)), FaultContract(typeof(ArgumentNullFault))]
        Guid SaveScanFolder(ScanFolderDto scan);

        [OperationContract, XmlSerializerFormat, FaultContract(typeof(ObjectDoesNotExistFault))]
        void DeleteScanFolder(Guid scanId);

        [OperationContract, XmlSerializerFormat]
        TargetDto[] GetTargets(string supportedApiVersion);

        [OperationContract, XmlSerializerFormat]
        TargetDto GetTargetById(Guid id, string supportedApiVersion);

        [OperationContract, XmlSerializerFormat, FaultContract(typeof(ObjectDoesNotExistFault)), FaultContract(typeof(ConcurrencyFault)), FaultContract(typeof(ArgumentNullFault))]
        Guid SaveTarget(TargetDto target);

        [OperationContract, XmlSerializerFormat, FaultContract(typeof(ObjectDoesNotExistFault))]
        void DeleteTarget(Guid id);

        [OperationContract, FaultContract(typeof(ObjectDoesNotExistFault))]
        void PublishTarget(string groupName, Guid targetId);

        [OperationContract, FaultContract(typeof(ObjectDoesNotExistFault))]
        string[] GetGroupsPublishedToTarget(Guid targetId);

        [OperationContract, XmlSerializerFormat]
        ParametersDto GetParameters();

        [OperationContract, XmlSerializerFormat, FaultContract(typeof(ArgumentNullFault))]
        void SetParameters(ParametersDto parameters);

        [OperationContract, XmlSerializerFormat, ServiceKnownType(typeof(XServerDto))]
        XServersDto GetXServers();

        [OperationContract, XmlSerializerFormat, FaultContract(typeof(CannotSaveFault)), FaultContract(typeof(ArgumentNullFault))]
        int SaveXServer(XServerDto xServer);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ConfigurationServer : IConfigurationServer, IDisposable
    {
        private readonly object _lock = new object();
        private readonly Dictionary<Guid, ScanFolderDto> _scanFolders = new Dictionary<Guid, ScanFolderDto>();
        private readonly Dictionary<Guid, TargetDto> _targets = new Dictionary<Guid, TargetDto>();
        private readonly Dictionary<Guid, HashSet<string>> _publications = new Dictionary<Guid, HashSet<string>>();
        private readonly Dictionary<int, XServerDto> _xServers = new Dictionary<int, XServerDto>();
        private readonly ServiceHost _host;
        private ParametersDto _parameters = new ParametersDto();
        private long _lastVersion;
        private int _lastXServerId;

        /// <param name="port">The loopback port; the service answers at http://127.0.0.1:port/configuration.</param>
        public ConfigurationServer(int port)
        {
            // Mono's service host blocks a pool thread while it waits for requests.
            int workers, ports;
            ThreadPool.GetMinThreads(out workers, out ports);
            ThreadPool.SetMinThreads(Math.Max(workers, 16), Math.Max(ports, 16));
            Address = string.Format("http://127.0.0.1:{0}/configuration", port);
            _host = new ServiceHost(this);
            _host.AddServiceEndpoint(typeof(IConfigurationServer), new BasicHttpBinding(), Address);
            _host.Open();
        }

        public string Address { get; private set; }

        public bool HasValidLicense()
        {
            return false;
        }

        public ScanFolderDto[] GetScanFolders(string supportedApiVersion)
        {
            lock (_lock) { return _scanFolders.Values.ToArray(); }
        }

        public ScanFolderDto GetScanFolderById(Guid id, string supportedApiVersion)
        {
            ScanFolderDto scan;
            lock (_lock) { return _scanFolders.TryGetValue(id, out scan) ? scan : null; }
        }

        public Guid SaveScanFolder(ScanFolderDto scan)
        {
            lock (_lock) { return Save(_scanFolders, scan, ObjectType.ScanFolder); }
        }

        public void DeleteScanFolder(Guid scanId)
        {
            lock (_lock) { _scanFolders.Remove(Find(_scanFolders, scanId, ObjectType.ScanFolder).ID); }
        }

        public TargetDto[] GetTargets(string supportedApiVersion)
        {
            lock (_lock) { return _targets.Values.ToArray(); }
        }

        public TargetDto GetTargetById(Guid id, string supportedApiVersion)
        {
            TargetDto target;
            lock (_lock) { return _targets.TryGetValue(id, out target) ? target : null; }
        }

        public Guid SaveTarget(TargetDto target)
        {
            lock (_lock) { return Save(_targets, target, ObjectType.Target); }
        }

        public void DeleteTarget(Guid id)
        {
            lock (_lock)
            {
                _targets.Remove(Find(_targets, id, ObjectType.Target).ID);
                _publications.Remove(id);
            }
        }

        public void PublishTarget(string groupName, Guid targetId)
        {
            lock (_lock)
            {
                Find(_targets, targetId, ObjectType.Target);
                HashSet<string> groups;
                if (!_publications.TryGetValue(targetId, out groups))
                {
                    _publications[targetId] = groups = new HashSet<string>();
                }
                groups.Add(groupName);
            }
        }

        public string[] GetGroupsPublishedToTarget(Guid targetId)
        {
            lock (_lock)
            {
                Find(_targets, targetId, ObjectType.Target);
                HashSet<string> groups;
                return _publications.TryGetValue(targetId, out groups) ? groups.ToArray() : new string[0];
            }
        }

        public ParametersDto GetParameters()
        {
            lock (_lock) { return _parameters; }
        }

        public void SetParameters(ParametersDto parameters)
        {
            if (parameters == null)
            {
                throw new FaultException<ArgumentNullFault>(new ArgumentNullFault("parameters"), "parameters is null");
            }
            lock (_lock) { _parameters = parameters; }
        }

        public XServersDto GetXServers()
        {
            lock (_lock) { return new XServersDto { LastDiscoverTime = DateTime.MinValue, XServers = _xServers.Values.ToArray() }; }
        }

        public int SaveXServer(XServerDto xServer)
        {
            if (xServer == null)
            {
                throw new FaultException<ArgumentNullFault>(new ArgumentNullFault("xServer"), "xServer is null");
            }
            lock (_lock)
            {
                XServerDto stored;
                if (xServer.ID == 0)
                {
                    xServer.ID = ++_lastXServerId;
                }
                else if (!_xServers.TryGetValue(xServer.ID, out stored))
                {
                    string message = string.Format("XServer {0} does not exist", xServer.ID);
                    throw new FaultException<CannotSaveFault>(new CannotSaveFault(message, ObjectType.XServer), message);
                }
                xServer.RowVersion = BitConverter.GetBytes(++_lastVersion);
                _xServers[xServer.ID] = xServer;
                return xServer.ID;
            }
        }

        public void Dispose()
        {
            _host.Close();
        }

        private static T Find<T>(Dictionary<Guid, T> store, Guid id, ObjectType type)
        {
            T item;
            if (!store.TryGetValue(id, out item))
            {
                string message = string.Format("{0} {1} does not exist", type, id);
                throw new FaultException<ObjectDoesNotExistFault>(new ObjectDoesNotExistFault(message, type), message);
            }
            return item;
        }

        /// <summary>
        /// Adds a receiver without id under a new id, or replaces the stored one when the caller
        /// sends the version it read; the saved receiver gets a new version.
        /// </summary>
        private Guid Save<T>(Dictionary<Guid, T> store, T receiver, ObjectType type) where T : JobReceiverDto
        {
            if (receiver == null)
            {
                throw new FaultException<ArgumentNullFault>(new ArgumentNullFault(type.ToString()), type + " is null");
            }
            if (receiver.ID == Guid.Empty)
            {
                receiver.ID = Guid.NewGuid();
            }
            else if (!(receiver.Version ?? new byte[0]).SequenceEqual(Find(store, receiver.ID, type).Version))
            {
                string message = string.Format("{0} {1} was changed since it was read", type, receiver.ID);
                throw new FaultException<ConcurrencyFault>(new ConcurrencyFault(message), message);
            }
            receiver.Version = BitConverter.GetBytes(++_lastVersion);
            store[receiver.ID] = receiver;
            return receiver.ID;
        }
    }
}
