// Stand-in for CSharpLinx, the video servers' own access library (missing): the network of
// servers, as described in a video servers file that the user gives (see examples/samples).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Advise.Core.Logic.Services;
using ProjectBase.Utils;

namespace CSharpLinx
{
    /// <summary>
    /// The video servers reachable on the network.
    /// </summary>
    public interface IXServerNetwork
    {
        event EventHandler<EventArgs<IXServer[]>> ServersDiscovered;
        event EventHandler<EventArgs<IXServer>> ServerStateChanged;
        void Discover();
        DateTime GetLastDiscoverTime();
        IXServer GetOrAddServer(string mtpcAddress);
        IXServer GetServer(string ip);
    }

    /// <summary>
    /// Network over the video servers file: &lt;VideoServers&gt;&lt;Server address="127.0.0.51"
    /// giga1="..." giga2="..." name="..." serial="5101" multicamVersion="12.5" state="Connected"
    /// [discovered="false"] [synchronized="false"]&gt; with &lt;Clip lsm="101A"|umid="..."|varId="..."
    /// essence="IFrame" resolution="Hd1080I" slowMotion="false"/&gt; children. Every Discover reads the
    /// file again, so a state edited there is reported as a state change.
    /// </summary>
    public class XServerNetwork : IXServerNetwork
    {
        private readonly string _file;
        private readonly Dictionary<string, XServer> _known = new Dictionary<string, XServer>();
        private DateTime _lastDiscoverTime;

        public XServerNetwork(string videoServersFile)
        {
            _file = videoServersFile;
        }

        public event EventHandler<EventArgs<IXServer[]>> ServersDiscovered;
        public event EventHandler<EventArgs<IXServer>> ServerStateChanged;

        /// <summary>
        /// Finds the servers that answer discovery (all but discovered="false") and raises
        /// ServerStateChanged for each known server whose state changed, then ServersDiscovered.
        /// </summary>
        public void Discover()
        {
            var found = new List<IXServer>();
            foreach (var element in ReadServers().Where(s => (bool?)s.Attribute("discovered") != false))
            {
                var server = Add(element);
                if (server.Refresh(element) && ServerStateChanged != null)
                {
                    ServerStateChanged(this, new EventArgs<IXServer>(server));
                }
                found.Add(server);
            }
            _lastDiscoverTime = DateTime.Now;
            if (ServersDiscovered != null)
            {
                ServersDiscovered(this, new EventArgs<IXServer[]>(found.ToArray()));
            }
        }

        public DateTime GetLastDiscoverTime()
        {
            return _lastDiscoverTime;
        }

        /// <summary>
        /// Connects to the server at the address, also one that discovery does not find; throws
        /// LinxException when no server answers there.
        /// </summary>
        public IXServer GetOrAddServer(string mtpcAddress)
        {
            var element = ReadServers().FirstOrDefault(s => (string)s.Attribute("address") == mtpcAddress);
            if (element == null)
            {
                throw new LinxException(LinxException.NoAnswer, "No server answers at " + mtpcAddress, "GetOrAddServer");
            }
            var server = Add(element);
            server.Refresh(element);
            return server;
        }

        /// <summary>
        /// A server already discovered or added, or null.
        /// </summary>
        public IXServer GetServer(string ip)
        {
            XServer server;
            return _known.TryGetValue(ip ?? string.Empty, out server) ? server : null;
        }

        private IEnumerable<XElement> ReadServers()
        {
            return XDocument.Load(_file).Root.Elements("Server");
        }

        private XServer Add(XElement element)
        {
            var address = (string)element.Attribute("address");
            XServer server;
            if (!_known.TryGetValue(address, out server))
            {
                server = new XServer(element);
                _known.Add(address, server);
            }
            return server;
        }
    }

    /// <summary>
    /// One video server as the network sees it.
    /// </summary>
    public interface IXServer
    {
        string Address { get; }
        string GigaAddress1 { get; }
        string GigaAddress2 { get; }
        string Name { get; }
        uint SerialNumber { get; }
        System.Version MulticamVersion { get; }
        EServerState State { get; }
        Database Database { get; }
        /// <summary>
        /// The clip database once synchronized with the server, else null.
        /// </summary>
        Database SynchronizedDatabase { get; }
    }

    internal class XServer : IXServer
    {
        public XServer(XElement element)
        {
            Address = (string)element.Attribute("address");
            Database = new Database(element.Elements("Clip").Select(c => new Clip(c)));
        }

        public string Address { get; private set; }
        public string GigaAddress1 { get; private set; }
        public string GigaAddress2 { get; private set; }
        public string Name { get; private set; }
        public uint SerialNumber { get; private set; }
        public System.Version MulticamVersion { get; private set; }
        public EServerState State { get; private set; }
        public Database Database { get; private set; }
        public Database SynchronizedDatabase { get; private set; }

        /// <summary>
        /// Takes the server's description; true when a known state changed.
        /// </summary>
        public bool Refresh(XElement element)
        {
            var known = Name != null;
            var state = State;
            GigaAddress1 = (string)element.Attribute("giga1");
            GigaAddress2 = (string)element.Attribute("giga2");
            Name = (string)element.Attribute("name") ?? Address;
            SerialNumber = (uint?)element.Attribute("serial") ?? 0;
            MulticamVersion = element.Attribute("multicamVersion") == null ? null : System.Version.Parse((string)element.Attribute("multicamVersion"));
            State = (EServerState)Enum.Parse(typeof(EServerState), (string)element.Attribute("state"));
            SynchronizedDatabase = (bool?)element.Attribute("synchronized") == false ? null : Database;
            return known && state != State;
        }
    }
}
