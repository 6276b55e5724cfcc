// Stand-in for the XServer registry service (Advise.Core.Services.IXServerService), a database
// service outside the tree: stored video servers and the encoder table, kept in memory, loaded
// from a registry file (or empty) (<XServerRegistry><XServer .../><Encoder .../></XServerRegistry>).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Advise.Core.EntityInterfaces;
using Advise.Core.Services;
using Advise.Core.XmlInterfaces;
using Advise.Core.XServerInterfaces;
using Advise.Logic.XServer;
using EXServerState = Advise.Core.EntityInterfaces.EXServerState;

namespace Stubs.Servers.VideoServers
{
    /// <summary>
    /// Stored servers (the same instances are handed out again, as an identity map does) and the
    /// encoders a server can be configured with.
    /// </summary>
    public class XServerRegistry : IXServerService
    {
        private readonly List<XServerEntity> _servers = new List<XServerEntity>();
        private readonly List<IXServerEncoder> _encoders;
        private int _nextId = 1;

        /// <summary>
        /// &lt;XServer mtpc="..." giga1="..." giga2="..." name="..."/&gt;: servers a user specified;
        /// &lt;Encoder codec="12" name="..."/&gt;: the encoder table, by SNMP codec number.
        /// </summary>
        public XServerRegistry(string registryFile)
        {
            var root = registryFile == null ? new XElement("XServerRegistry") : XDocument.Load(registryFile).Root;
            _encoders = root.Elements("Encoder")
                .Select(e => (IXServerEncoder)new XServerEncoder((int)e.Attribute("codec"), new XmlEncoder((string)e.Attribute("name"))))
                .ToList();
            foreach (var element in root.Elements("XServer"))
            {
                SaveXServer(new XServerEntity
                {
                    MTPCAddress = (string)element.Attribute("mtpc"),
                    GigaAddress1 = (string)element.Attribute("giga1"),
                    GigaAddress2 = (string)element.Attribute("giga2"),
                    Name = (string)element.Attribute("name"),
                    Specified = true,
                    State = EXServerState.NotWorking
                });
            }
        }

        public IEnumerable<IXServer> GetXServers()
        {
            lock (_servers)
            {
                return _servers.ToList();
            }
        }

        public void SaveXServer(IXServer server)
        {
            lock (_servers)
            {
                var entity = (XServerEntity)server;
                if (entity.ID == 0)
                {
                    entity.ID = _nextId++;
                }
                _servers.RemoveAll(s => s.ID == entity.ID);
                _servers.Add(entity);
            }
        }

        public IXServer CreateServer()
        {
            return new XServerEntity();
        }

        public void DeleteXServer(IXServer server)
        {
            lock (_servers)
            {
                _servers.RemoveAll(s => s.ID == server.ID);
            }
        }

        public IEnumerable<IXServer> GetXServerByMtpc(string mtpcAddress)
        {
            return GetXServers().Where(s => SameAddress(s.MTPCAddress, mtpcAddress));
        }

        public IEnumerable<IXServer> GetXServerByGiga1(string gigaAddress1)
        {
            return GetXServers().Where(s => SameAddress(s.GigaAddress1, gigaAddress1));
        }

        public IEnumerable<IXServer> GetXServerByGiga2(string gigaAddress2)
        {
            return GetXServers().Where(s => SameAddress(s.GigaAddress2, gigaAddress2));
        }

        /// <summary>
        /// As a database compares columns: no address (NULL) matches nothing.
        /// </summary>
        private static bool SameAddress(string stored, string address)
        {
            return !string.IsNullOrEmpty(address) && string.Equals(stored, address, StringComparison.OrdinalIgnoreCase);
        }

        public IXServerSnmpWrapper CreateXServerSnmpWrapper(IXServer server)
        {
            return new XServerSnmpWrapper(server);
        }

        public IEnumerable<IXServerEncoder> GetXServerEncoders()
        {
            return _encoders;
        }
    }

    /// <summary>
    /// A stored server with the encoders its live configuration uses.
    /// </summary>
    public class XServerEntity : IXServer
    {
        private readonly List<IXmlEncoder> _encoders = new List<IXmlEncoder>();

        public int ID { get; set; }
        public string Name { get; set; }
        public string MTPCAddress { get; set; }
        public string GigaAddress1 { get; set; }
        public string GigaAddress2 { get; set; }
        public string SerialNumber { get; set; }
        public Version IVersion { get; set; }
        public EXServerState State { get; set; }
        public bool Specified { get; set; }
        public bool IsBusy { get; set; }
        public int AvailableConnectionCount { get; set; }
        public int MaxConnection { get; set; }
        public IXServerSnmpWrapper SnmpWrapper { get; set; }

        public IEnumerable<IXmlEncoder> Encoders
        {
            get { return _encoders; }
        }

        public void ClearAndAddEncoders(IEnumerable<IXmlEncoder> encoders)
        {
            _encoders.Clear();
            _encoders.AddRange(encoders);
        }

        public void ClearEncoders()
        {
            _encoders.Clear();
        }

        public override string ToString()
        {
            return string.Format("#{0} {1} (MTPC {2}, giga {3} / {4}, serial {5}, v{6}, {7}{8})", ID, Name, MTPCAddress,
                GigaAddress1, GigaAddress2, SerialNumber, IVersion, State, Specified ? ", specified" : string.Empty);
        }
    }

    public class XServerEncoder : IXServerEncoder
    {
        public XServerEncoder(int codec, IXmlEncoder xmlEncoder)
        {
            TorbetorSrvAvChnVideoCodec = codec;
            XmlEncoder = xmlEncoder;
        }

        public int TorbetorSrvAvChnVideoCodec { get; private set; }
        public IXmlEncoder XmlEncoder { get; private set; }
    }

    /// <summary>
    /// An encoder of job XML: its name, and the live settings once cloned with them.
    /// </summary>
    public class XmlEncoder : IXmlEncoder
    {
        public XmlEncoder(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public IEssenceVideoInfo Settings { get; private set; }
        public EVideoResolution VideoResolution { get; private set; }
        public bool? Interlaced { get; private set; }

        public IXmlEncoder CloneWith(IEssenceVideoInfo info, EVideoResolution videoResolution, bool? interlaced)
        {
            return new XmlEncoder(Name) { Settings = info, VideoResolution = videoResolution, Interlaced = interlaced };
        }

        public override string ToString()
        {
            return Settings == null ? Name : string.Format("{0} (codec {1}, {2} Mb/s, {3} px, {4}, interlaced {5}, dual view {6})", Name,
                Settings.VideoCodec, Settings.BitRate, Settings.VideoHorRes, VideoResolution, Interlaced, Settings.DualPlayEnabled);
        }
    }
}
