/*
 * Console commands that exercise video server components in process. LinxApi calls the native API
 * through LinxCsApi directly, with no other setup. The other commands build a VideoServers
 * instance from a servers file, which starts SNMP agents and builds the network, registry and
 * XServerManager over them. Through that manager or a LogicLinxService they then look up servers
 * and clips, elect a job's source, reserve and release connections, identify servers, and fill in
 * giga addresses. Disposing VideoServers stops the agents, and XmlServer builds the server
 * descriptions used as lookup keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Advise.Common.Tools.Logging;
using Advise.Core.Logic.Services;
using Advise.Core.XmlInterfaces;
using Advise.Core.XServerInterfaces;
using Advise.Jobs.SourceElection;
using Advise.Logic.Linx;
using Advise.Logic.XServer;
using CSharpLinx;
using ProjectBase.Tools.Logging;
using ProjectBase.Utils;
using Stubs.Servers.Snmp;
using Stubs.Servers.VideoServers;
using IXServer = Advise.Core.EntityInterfaces.IXServer;

namespace Security.Examples
{
    /// <summary>
    /// Video servers: the Linx C API (029), the Linx clip service and source election (018, 007),
    /// the XServer manager over SNMP (011).
    /// </summary>
    public static class VideoServerExamples
    {
        /// <summary>
        /// linx-api &lt;ip[:port]&gt; &lt;lsm id, e.g. 123B&gt; [machine]: calls the native Linx library
        /// (stand-in libLinx64.so) through LinxCsApi: version, an IP address and an LSM id as text.
        /// </summary>
        public static int LinxApi(string[] args)
        {
            // At least the address and the LSM id are needed; the machine number is optional.
            if (args.Length < 2)
            {
                Console.WriteLine("usage: linx-api <ip[:port]> <lsm id, e.g. 123B> [machine]");
                return 1;
            }
            // The version is filled through ref, and the return code is printed as eight hex
            // digits next to it.
            uint version = 0;
            Console.WriteLine("LINX_GetVersion: rc=0x{0:X8} version={1}", LinxCsApi.LinxCsApi.LINX_GetVersion(ref version), version);

            var parts = args[0].Split(':');
            // The four bytes of the address are passed to LINX_SetIpAddress one by one.
            var ip = IPAddress.Parse(parts[0]).GetAddressBytes();
            var address = new LinxCsApi.LinxCsApi.LINX_IPADDRESS(0);
            uint rc = LinxCsApi.LinxCsApi.LINX_SetIpAddress(ip[0], ip[1], ip[2], ip[3], parts.Length > 1 ? ushort.Parse(parts[1]) : (ushort)0, ref address);
            string text = null;
            // Conversion back to text is only tried after a successful set, so a failure leaves
            // text null and prints the failing code.
            if (rc == LinxCsApi.LinxCsApi.BOFERR_NO_ERROR)
            {
                rc = LinxCsApi.LinxCsApi.LINX_IpAdressToString(ref address, out text);
            }
            Console.WriteLine("LINX_SetIpAddress/LINX_IpAdressToString: rc=0x{0:X8} {1}", rc, text);

            // The id must be digits followed by one uppercase letter, and the letter becomes an
            // index from 'A'. "123B" gives 123 and 1. An id that does not match leaves the groups
            // empty, and uint.Parse then throws.
            var lsm = Regex.Match(args[1], "^([0-9]+)([A-Z])$");
            var id = new LinxCsApi.LinxCsApi.LINX_ID(0);
            // The optional third argument is the machine number and defaults to 0.
            rc = LinxCsApi.LinxCsApi.LINX_SetIdLsm(uint.Parse(lsm.Groups[1].Value), (byte)(lsm.Groups[2].Value[0] - 'A'), args.Length > 2 ? uint.Parse(args[2]) : 0, ref id);
            text = null;
            if (rc == LinxCsApi.LinxCsApi.BOFERR_NO_ERROR)
            {
                rc = LinxCsApi.LinxCsApi.LINX_IdToString(ref id, out text);
            }
            Console.WriteLine("LINX_SetIdLsm/LINX_IdToString: rc=0x{0:X8} {1}", rc, text);
            // The exit code reflects only the id step; the address step's code is just printed.
            return rc == LinxCsApi.LinxCsApi.BOFERR_NO_ERROR ? 0 : 2;
        }

        /// <summary>
        /// The devices of a video servers file started in-process: SNMP agents, the Linx network,
        /// the XServer registry (from a registry file or empty) and the XServer manager over them.
        /// </summary>
        private sealed class VideoServers : IDisposable
        {
            /// <summary>
            /// The started agents are kept so that Dispose can stop each of them.
            /// </summary>
            private readonly List<SnmpAgent> _agents;

            /// <summary>
            /// The agents are started from the servers file before the network, registry and
            /// manager are built. The configured maximum, 0 by default, reaches the manager wrapped
            /// in Wrapper&lt;int&gt;. Each construction adds a console logger to the shared
            /// LoggerHelper.Logger.
            /// </summary>
            public VideoServers(string videoServersFile, string registryFile = null, int configuredMaxConnection = 0)
            {
                LoggerHelper.Logger.AddLogger("Console", new ConsoleLogger { SeverityThreshold = LogSeverity.Info });
                _agents = SnmpAgent.StartAll(videoServersFile);
                Network = new XServerNetwork(videoServersFile);
                Registry = new XServerRegistry(registryFile);
                Manager = new XServerManager(Registry, Network, new Wrapper<int>(configuredMaxConnection));
            }

            public XServerNetwork Network { get; private set; }
            public XServerRegistry Registry { get; private set; }
            public XServerManager Manager { get; private set; }

            /// <summary>
            /// Only the SNMP agents are disposed; the network, registry and manager get no cleanup
            /// here.
            /// </summary>
            public void Dispose()
            {
                _agents.ForEach(a => a.Dispose());
            }
        }

        private class ConsoleLogger : Logger
        {
            protected override void WriteToLog(LogEntry entry)
            {
                // Only the first line of each message is printed, prefixed with its severity.
                Console.WriteLine("  [log {0}] {1}", entry.Severity, entry.Message.Split('\n')[0]);
            }
        }

        private static string Arg(string[] args, int index)
        {
            // A missing position or "-" both give null, which lets optional arguments be skipped
            // in the middle.
            return args.Length > index && args[index] != "-" ? args[index] : null;
        }

        /// <summary>
        /// linx-clip &lt;videoservers.xml&gt; &lt;mtpc|-&gt; &lt;giga1|-&gt; &lt;clip id&gt; [LSM|UM|Variable] [commit]:
        /// the server and the clip through LogicLinxService (an empty MTPC is found from giga 1 in
        /// the registry that discovery fills), then a clip transaction.
        /// </summary>
        public static int LinxClip(string[] args)
        {
            if (args.Length < 4)
            {
                Console.WriteLine("usage: linx-clip <videoservers.xml> <mtpc|-> <giga1|-> <clip id> [LSM|UM|Variable] [commit]");
                return 1;
            }
            // No registry file is passed, so the registry starts empty and is filled only by
            // discovery.
            using (var devices = new VideoServers(args[0]))
            {
                var service = new LogicLinxService(devices.Manager, devices.Network);
                // The id type defaults to LSM. It is parsed before the try, so a bad name is not
                // caught by the handlers below.
                var idType = args.Length > 4 ? (EIdType)Enum.Parse(typeof(EIdType), args[4]) : EIdType.LSM;
                try
                {
                    var server = service.GetServer(Arg(args, 1), Arg(args, 2));
                    Console.WriteLine(server == null ? "server: unknown" : "server: " + server.State + ", multicam " + server.MulticamVersion);
                    // MTPC and giga 1 are passed the same way as for GetServer, and the argument
                    // after them is always null here.
                    var clip = service.GetClip(args[3], Arg(args, 1), Arg(args, 2), null, idType);
                    Console.WriteLine(clip == null ? "clip: not found" : string.Format("clip: essence {0}, resolution {1}, slow motion {2}", clip.Essence, clip.Resolution, clip.IsSlowMotion));
                    var commit = args.Length > 5 && args[5] == "commit";
                    // The commit flag decides what the transaction does when the using block
                    // disposes it, which happens before the return.
                    using (var transaction = service.CreateLinxUnitOfWork(args[3], Arg(args, 1), Arg(args, 2), null, commit, idType))
                    {
                        Console.WriteLine("transaction: essence {0}, resolution {1}, {2} on dispose", transaction.GetClipEssence(), transaction.GetResolution(), commit ? "commit" : "rollback");
                    }
                    return 0;
                }
                catch (ClipServiceException e)
                {
                    // A clip service failure prints the method, the error, the code and the native
                    // error code.
                    Console.WriteLine("ClipServiceException: {0} {1} ({2}, {3})", e.MethodName, e.Error, e.Code, e.LinxErrorCode);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.GetType().Name + " " + e.Message);
                }
                // Both failure paths end with exit code 2.
                return 2;
            }
        }

        /// <summary>
        /// election &lt;videoservers.xml&gt; &lt;job.xml&gt; [defaults.xml]: elects the source of the job
        /// (a media list or an edit list) by its rules or the defaults, and prints what is left.
        /// </summary>
        public static int Election(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: election <videoservers.xml> <job.xml> [defaults.xml]");
                return 1;
            }
            using (var devices = new VideoServers(args[0]))
            {
                var job = JobFile.Load(args[1]);
                Console.WriteLine("job {0}: {1}", job.XmlId, job.XmlSource);
                // The defaults file is optional; without it, null is passed to
                // SourceElectionService.
                var election = new SourceElectionService(new LogicLinxService(devices.Manager, devices.Network), args.Length > 2 ? new SourceElectionDefaults(args[2]) : null);
                try
                {
                    // ElectSource changes job.XmlSource in place, so the same property is printed
                    // before and after.
                    election.ElectSource(job);
                    Console.WriteLine("elected: " + job.XmlSource);
                    return 0;
                }
                catch (Advise.Core.Services.CannotElectSourceException e)
                {
                    // Prints the election failure together with the message of its inner
                    // exception.
                    Console.WriteLine("CannotElectSourceException: {0} ({1})", e.Message, e.InnerException.Message);
                    return 2;
                }
            }
        }

        /// <summary>
        /// xserver-status &lt;videoservers.xml&gt; &lt;registry.xml&gt; &lt;configured max connections&gt;
        /// [giga1...]: discovery into the registry, then the live status (SNMP) of the servers
        /// with these giga 1 addresses: busy, connections, encoders.
        /// </summary>
        public static int XServerStatus(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: xserver-status <videoservers.xml> <registry.xml> <configured max connections> [giga1...]");
                return 1;
            }
            // The third argument is the configured maximum of connections handed to the manager.
            using (var devices = new VideoServers(args[0], args[1], int.Parse(args[2])))
            {
                Console.WriteLine("registry after discovery at {0:HH:mm:ss}:", devices.Manager.GetLastDiscoverTime());
                // The discovered servers are put in a list so that each server in the combined
                // list can be marked as discovered or not.
                var discovered = devices.Manager.GetDiscoveredXservers().ToList();
                foreach (var server in devices.Manager.GetDiscoveredOrSpecifiedXservers())
                {
                    Console.WriteLine("  {0}{1}", server, discovered.Contains(server) ? ", discovered" : string.Empty);
                }
                foreach (var giga1 in args.Skip(3))
                {
                    // The server is looked up by a description holding only giga 1, then cast to
                    // XServerEntity for its SNMP details.
                    var server = (XServerEntity)devices.Manager.GetXServer(XmlServer(null, giga1));
                    if (server == null)
                    {
                        Console.WriteLine("{0}: unknown", giga1);
                        continue;
                    }
                    Console.WriteLine("{0}: {1}, SNMP {2}, busy {3}, {4} connection(s) available, max {5} (SNMP), links {6} / {7}", giga1, server.Name,
                        server.SnmpWrapper.State, server.IsBusy, server.AvailableConnectionCount, server.MaxConnection,
                        server.SnmpWrapper.GigabitState1, server.SnmpWrapper.GigabitState2);
                    // Each encoder of the server is printed on its own indented line.
                    foreach (var encoder in server.Encoders)
                    {
                        Console.WriteLine("  encoder " + encoder);
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// xserver-reserve &lt;videoservers.xml&gt; &lt;registry.xml&gt; &lt;configured max&gt; &lt;giga1&gt;
        /// &lt;+N|-J&gt;...: +N reserves N connections for a new job on that server, -J releases job J.
        /// </summary>
        public static int XServerReserve(string[] args)
        {
            if (args.Length < 5)
            {
                Console.WriteLine("usage: xserver-reserve <videoservers.xml> <registry.xml> <configured max> <giga1> <+N|-J>...");
                return 1;
            }
            using (var devices = new VideoServers(args[0], args[1], int.Parse(args[2])))
            {
                var jobs = new List<XServerReservationParams>();
                // Each step is "+N" or "-J": "+2" reserves two connections for a new job, and "-1"
                // releases job 1.
                foreach (var step in args.Skip(4))
                {
                    // The text after the sign is parsed the same way for both kinds of step.
                    var count = int.Parse(step.Substring(1));
                    if (step[0] == '-')
                    {
                        // J is 1-based and job ids are jobs.Count + 1. Released jobs stay in the
                        // list, so ids never shift: "+2 +1 -1" releases the first job.
                        devices.Manager.ReleaseReservedXServerConnection(jobs[count - 1]);
                        Console.WriteLine("job {0}: released", count);
                        continue;
                    }
                    var server = XmlServer(null, args[3]);
                    // Each job asks for count connections on the one server, with estimated usage
                    // (0, 0) and no servers marked unavailable.
                    var job = new XServerReservationParams
                    {
                        JobId = jobs.Count + 1,
                        Requirements = new Dictionary<IXmlXServer, int> { { server, count } },
                        EstimatedConnectionUsedCount = new Dictionary<IXmlXServer, Tuple<int, int>> { { server, Tuple.Create(0, 0) } },
                        UnavailableServers = new List<IXServer>()
                    };
                    jobs.Add(job);
                    XServerReservationInfo info;
                    var reserved = devices.Manager.TryReserveXServerConnection(job, out info);
                    // Prints whether the reservation succeeded and the last entry of the
                    // reservation trace.
                    Console.WriteLine("job {0}: {1} connection(s) {2}: {3}", job.JobId, count, reserved ? "reserved" : "refused", info.Trace.Last());
                }
                // The result is 0 even when reservations were refused.
                return 0;
            }
        }

        /// <summary>
        /// xserver-find &lt;videoservers.xml&gt; &lt;registry.xml&gt; &lt;mtpc|-&gt; &lt;giga1|-&gt; [giga2]: the
        /// stored server these addresses identify (GetXServerFrom).
        /// </summary>
        public static int XServerFind(string[] args)
        {
            if (args.Length < 4)
            {
                Console.WriteLine("usage: xserver-find <videoservers.xml> <registry.xml> <mtpc|-> <giga1|-> [giga2]");
                return 1;
            }
            using (var devices = new VideoServers(args[0], args[1]))
            {
                try
                {
                    // MTPC, giga 1 and giga 2 are each optional, given as "-" or left out.
                    var server = devices.Manager.GetXServerFrom(Arg(args, 2), Arg(args, 3), Arg(args, 4));
                    Console.WriteLine(server == null ? "no server" : server.ToString());
                    return server == null ? 2 : 0;
                }
                catch (Advise.Core.Exceptions.CannotIdentifyXServerException e)
                {
                    Console.WriteLine("CannotIdentifyXServerException: " + e.Message);
                    return 2;
                }
            }
        }

        /// <summary>
        /// xserver-resolve &lt;videoservers.xml&gt; &lt;registry.xml&gt; &lt;job.xml&gt;: fills the giga
        /// addresses the job's clips leave empty from the registry.
        /// </summary>
        public static int XServerResolve(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: xserver-resolve <videoservers.xml> <registry.xml> <job.xml>");
                return 1;
            }
            using (var devices = new VideoServers(args[0], args[1]))
            {
                var job = JobFile.Load(args[2]);
                try
                {
                    // ResolveGigaAddress fills the job in place; the job is printed only after it
                    // succeeds.
                    devices.Manager.GigaAddressResolver.ResolveGigaAddress(job);
                }
                catch (ResolvingGigaAddressException)
                {
                    Console.WriteLine("ResolvingGigaAddressException: a server of the job is not in the registry");
                    return 2;
                }
                Console.WriteLine("source: " + job.XmlSource);
                foreach (var target in job.XmlTargets)
                {
                    Console.WriteLine("target: " + target);
                }
                return 0;
            }
        }

        private static IXmlXServer XmlServer(string mtpc, string giga1)
        {
            // When mtpc is null, the null content is ignored by XElement, so the mtpc attribute is
            // left out.
            return new XmlXServer(new XElement("Server", new XAttribute("giga1", giga1), mtpc == null ? null : new XAttribute("mtpc", mtpc)));
        }
    }
}
