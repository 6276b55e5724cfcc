/*
 * Exercises the ProjectBase WCF helpers over loopback HTTP. ServerBase hosts a singleton service;
 * the inspector, fault and metadata behaviours run on a plain ServiceHost; ConnectionTester
 * retries a callback; and ClientList holds duplex callback channels. The counter and XML query
 * services are minimal contracts for these hosts. ListLogger keeps log entries in memory so tests
 * can assert on what was logged, and FolderScanTests uses it too. Each test listens on its own
 * port.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Threading;
using System.Xml;
using ProjectBase.Tools.Logging;
using ProjectBase.WCF;
using ProjectBase.WCF.Behavior;
using ProjectBase.WCF.Client;
using ProjectBase.WCF.Duplex;
using ProjectBase.WCF.Error;
using Xunit;

namespace Security.Tests.Base
{
    /// <summary>
    /// A Logger that keeps its entries in a list; the lock guards against entries written from
    /// other threads.
    /// </summary>
    public class ListLogger : Logger
    {
        public readonly List<LogEntry> Entries = new List<LogEntry>();

        protected override void WriteToLog(LogEntry entry)
        {
            lock (Entries)
            {
                Entries.Add(entry);
            }
        }
    }

    [ServiceContract]
    public interface ICounter
    {
        [OperationContract]
        int Next();
    }

    /// <summary>
    /// ServerBase accepts only this instance mode; the single counter keeps its state across calls,
    /// so repeated calls return 1, 2 and so on.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class Counter : ICounter, IDisposable
    {
        private int _count;
        public bool Disposed;

        /// <summary>
        /// Interlocked keeps the count correct when calls are dispatched on several threads at
        /// once.
        /// </summary>
        public int Next() { return Interlocked.Increment(ref _count); }

        public void Dispose() { Disposed = true; }
    }

    /// <summary>
    /// Inherits the counter but declares PerCall, which the ServerBase constructor rejects.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class PerCallCounter : Counter { }

    [ServiceContract]
    public interface IXmlQuery
    {
        [OperationContract]
        [FaultContract(typeof(Fault))]
        int CountMatches(XmlElement document, string xpath);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class XmlQueryService : IXmlQuery
    {
        /// <summary>
        /// An XPath that does not compile throws here; the test expects that exception to reach the
        /// client as FaultException&lt;Fault&gt;.
        /// </summary>
        public int CountMatches(XmlElement document, string xpath) { return document.SelectNodes(xpath).Count; }
    }

    public class WcfTests
    {
        /// <summary>
        /// Makes one Next call on a new channel and aborts the factory whether the call succeeds or
        /// not. An exception from the call still propagates, and the ConnectionTester test depends
        /// on that.
        /// </summary>
        private static int Call(string address)
        {
            var factory = new ChannelFactory<ICounter>(new BasicHttpBinding(), address);
            try
            {
                return factory.CreateChannel().Next();
            }
            finally
            {
                factory.Abort();
            }
        }

        [Fact]
        public void ServerBaseHostsTheSingletonOnLoopbackAndDisposesItOnStop()
        {
            var service = new Counter();
            var server = new ServerBase<Counter>(new ListLogger(), service, new Uri("http://127.0.0.1:18100/"));
            server.Start();
            try
            {
                Assert.Equal(1, Call("http://127.0.0.1:18100/"));
                Assert.Equal(2, Call("http://127.0.0.1:18100/"));
            }
            finally
            {
                server.Stop();
            }
            // Stop disposes the hosted instance and clears Service.
            Assert.True(service.Disposed);
            Assert.Null(server.Service);
        }

        [Fact]
        public void ServerBaseRejectsAServiceNotMarkedSingle()
        {
            var logger = new ListLogger();
            // The constructor throws for a PerCall service and logs an error that names the
            // required InstanceContextMode.Single.
            Assert.Throws<InvalidOperationException>(() => new ServerBase<PerCallCounter>(logger, new PerCallCounter(), new Uri("http://127.0.0.1:18101/")));
            Assert.Contains("InstanceContextMode.Single", logger.Entries.Single(e => e.Severity == LogSeverity.Error).Message);
        }

        [Fact]
        public void BehaviorsInspectFaultServeMetadataAndApplyFromConfiguration()
        {
            string folder = Path.Combine(Path.GetTempPath(), "base-metadata-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The schema includes Common.xsd by a relative location, which the served copy must
            // rewrite into an absolute GetMetadata URL.
            File.WriteAllText(Path.Combine(folder, "S.xsd"), "<schema xmlns='http://www.w3.org/2001/XMLSchema'><include schemaLocation='Common.xsd'/></schema>");
            // The WSDL carries a stylesheet instruction, an import and a soap address on another
            // host. The served copy must drop the instruction and replace that host with this
            // machine's name while keeping port 81.
            File.WriteAllText(Path.Combine(folder, "S.wsdl"), "<?xml-stylesheet href='v.xsl'?><w:definitions xmlns:w='http://schemas.xmlsoap.org/wsdl/' xmlns:s='http://schemas.xmlsoap.org/wsdl/soap/'>"
                + "<w:import namespace='http://schemas.xmlsoap.org/wsdl/' location='B.wsdl'/><w:service><w:port><s:address location='http://far-away:81/svc'/></w:port></w:service></w:definitions>");
            string baseAddress = "http://127.0.0.1:18102/";
            var host = new ServiceHost(new XmlQueryService(), new Uri(baseAddress));
            var seen = new List<string>();
            var inspector = new DispatchMessageInspector();
            inspector.AfterReceiveRequestEvent += (s, e) => seen.Add("request " + e.Args.Headers.To.AbsolutePath);
            inspector.BeforeSendReplyEvent += (s, e) => seen.Add("reply" + (e.Args.IsFault ? " fault" : ""));
            host.Description.Behaviors.Add(inspector);
            host.Description.Behaviors.Add(new FaultBehavior());
            // Serves files from the folder under metadata/GetMetadata, chosen by the name and
            // extension query parameters.
            MetadataServiceHelper.AddMetadaEndpoint(host, folder);
            host.Open();
            try
            {
                var factory = new ChannelFactory<IXmlQuery>(new BasicHttpBinding(), baseAddress + "svc");
                IXmlQuery client = factory.CreateChannel();
                var document = new XmlDocument();
                document.LoadXml("<a><b/><b/><c/></a>");
                // Absolute XPath finds the nodes only when XmlNodeParameterInspector (from App.config) made the element a document root.
                Assert.Equal(2, client.CountMatches(document.DocumentElement, "/a/b"));
                // The exception from the invalid XPath reaches the client as FaultException<Fault>
                // with a message, not as a plain communication fault.
                var fault = Assert.Throws<FaultException<Fault>>(() => client.CountMatches(document.DocumentElement, "(("));
                Assert.False(string.IsNullOrEmpty(fault.Detail.Message));
                factory.Abort();
                // Each call raised one request event and one reply event, and the reply to the
                // failing call was marked as a fault.
                Assert.Equal(new[] { "request /svc", "reply", "request /svc", "reply fault" }, seen);

                using (var web = new WebClient())
                {
                    string xsd = web.DownloadString(baseAddress + "metadata/GetMetadata?name=S&extension=xsd");
                    // The & between query parameters is escaped as &amp; inside the XML attribute.
                    Assert.Contains("schemaLocation=\"" + baseAddress + "metadata/GetMetadata?name=Common&amp;extension=xsd\"", xsd);
                    string wsdl = web.DownloadString(baseAddress + "metadata/GetMetadata?name=S&extension=wsdl");
                    Assert.DoesNotContain("xml-stylesheet", wsdl);
                    Assert.Contains("location=\"http://" + Dns.GetHostName() + ":81/svc\"", wsdl);
                    // A name that leaves the folder through ../ is refused with HTTP 403.
                    var denied = Assert.Throws<WebException>(() => web.DownloadString(baseAddress + "metadata/GetMetadata?name=../x&extension=xsd"));
                    Assert.Equal(HttpStatusCode.Forbidden, ((HttpWebResponse)denied.Response).StatusCode);
                }
            }
            finally
            {
                host.Close();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ConnectionTesterRetriesUntilTheServiceAnswers()
        {
            string address = "http://127.0.0.1:18103/";
            ServerBase<Counter> server = null;
            int attempts = 0;
            var unexpected = new List<Exception>();
            // The first attempt calls before any server exists and fails; its finally block then
            // starts the server, so the second attempt succeeds. The failure is not passed to the
            // unexpected handler, as the empty list shows.
            using (var tester = new ConnectionTester(() =>
            {
                attempts++;
                try
                {
                    Call(address);
                }
                finally
                {
                    if (server == null)
                    {
                        server = new ServerBase<Counter>(new ListLogger(), new Counter(), new Uri(address));
                        server.Start();
                    }
                }
            }, unexpected.Add))
            {
                // Wait runs on a task, so a tester that never finishes fails the test after 20
                // seconds instead of hanging it.
                Assert.True(System.Threading.Tasks.Task.Run(() => tester.Wait()).Wait(TimeSpan.FromSeconds(20)));
            }
            server.Stop();
            Assert.Equal(2, attempts);
            Assert.Empty(unexpected);
        }

        [Fact]
        public void ClientListKeepsTheFirstChannelPerClientAndReturnsASnapshot()
        {
            var list = new ClientList<string>();
            list.AddCallbackChannel("a", "channel-a");
            // A second channel for an existing client is ignored and the first one is kept.
            list.AddCallbackChannel("a", "other");
            // The returned sequence is a snapshot: adding b afterwards leaves it holding only
            // channel-a.
            IEnumerable<string> channels = list.GetCallbackChannels();
            list.AddCallbackChannel("b", "channel-b");
            Assert.Equal(new[] { "channel-a" }, channels);
            Assert.Equal("channel-b", list.GetCallbackChannel("b"));
            // DeleteClient returns true for a known client; afterwards the client counts as
            // disconnected and its channel lookup gives null.
            Assert.True(list.DeleteClient("a"));
            Assert.False(list.IsClientConnected("a"));
            Assert.Null(list.GetCallbackChannel("a"));
        }
    }
}
