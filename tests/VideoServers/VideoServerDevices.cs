/*
 * Shared fixture for the VideoServers tests. It starts the SNMP agents described in devices.xml,
 * loads the Linx network and registry, and builds an XServerManager over them. Job turns an XML
 * string into a JobFile through a temporary file, and Server builds a minimal server element
 * carrying only a giga1 address.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Advise.Core.XmlInterfaces;
using Advise.Logic.XServer;
using CSharpLinx;
using ProjectBase.Utils;
using Stubs.Servers.Snmp;
using Stubs.Servers.VideoServers;
using Xunit;

namespace Security.Tests.VideoServers
{
    /// <summary>
    /// Tests in this collection never run in parallel, so two fixtures never have agents running at
    /// the same time.
    /// </summary>
    [CollectionDefinition("VideoServers", DisableParallelization = true)]
    public class VideoServersCollection
    {
    }

    /// <summary>
    /// The devices of tests/Data/VideoServers (SNMP agent on 127.0.0.61:161, Linx network,
    /// registry) and an XServer manager over them.
    /// </summary>
    internal sealed class VideoServerDevices : IDisposable
    {
        private const string Folder = "Data/VideoServers/";
        private readonly List<SnmpAgent> _agents;

        /// <summary>
        /// configuredMaxConnection reaches the manager through Wrapper&lt;int&gt;. It defaults to
        /// 0, and one test passes 3.
        /// </summary>
        public VideoServerDevices(int configuredMaxConnection = 0)
        {
            // The agents and the network read the same devices file, so every device in it exists
            // on both sides.
            _agents = SnmpAgent.StartAll(Folder + "devices.xml");
            Network = new XServerNetwork(Folder + "devices.xml");
            Registry = new XServerRegistry(Folder + "registry.xml");
            Manager = new XServerManager(Registry, Network, new Wrapper<int>(configuredMaxConnection));
        }

        public XServerNetwork Network { get; private set; }
        public XServerRegistry Registry { get; private set; }
        public XServerManager Manager { get; private set; }

        public static JobFile Job(string xml)
        {
            // JobFile.Load takes a path, so the XML is written to a temporary file that the
            // finally block deletes whether loading succeeds or throws.
            var path = Path.GetTempFileName();
            File.WriteAllText(path, xml);
            try
            {
                return JobFile.Load(path);
            }
            finally
            {
                File.Delete(path);
            }
        }

        public static IXmlXServer Server(string giga1)
        {
            return new XmlXServer(new XElement("Server", new XAttribute("giga1", giga1)));
        }

        public void Dispose()
        {
            // Only the agents are disposed; the network, registry and manager have nothing
            // released here.
            _agents.ForEach(a => a.Dispose());
        }
    }
}
