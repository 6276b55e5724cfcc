/*
 * Drives XServerManager over the stub devices. It covers discovery merged with specified servers,
 * connection counts and encoders read over SNMP or from the configured maximum, connection
 * reservation and release, and server lookup by address. The last test also fills a job's giga
 * addresses from MTPC addresses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Advise.Core.XmlInterfaces;
using Advise.Core.XServerInterfaces;
using Stubs.Servers.VideoServers;
using Xunit;
using EXServerState = Advise.Core.EntityInterfaces.EXServerState;
using IXServer = Advise.Core.EntityInterfaces.IXServer;

namespace Security.Tests.VideoServers
{
    [Collection("VideoServers")]
    public class XServerManagerTests
    {
        [Fact]
        public void DiscoveryFillsTheRegistryAndProbesSpecifiedServers()
        {
            using (var devices = new VideoServerDevices())
            {
                // The list merges discovered servers with the ones specified in the registry.
                var servers = devices.Manager.GetDiscoveredOrSpecifiedXservers().ToList();

                Assert.Equal(new[] { "XS-EAST", "XS-NORTH", "XS-SOUTH", "XS-WEST" }, servers.Select(s => s.Name).OrderBy(n => n));
                var north = servers.Single(s => s.Name == "XS-NORTH");
                Assert.Equal("127.0.0.61", north.MTPCAddress);
                Assert.Equal("5101", north.SerialNumber);
                // XS-WEST is not discovered: the manager asked the network for the specified address.
                Assert.Equal(EXServerState.Disconnected, servers.Single(s => s.Name == "XS-WEST").State);
            }
        }

        [Fact]
        public void StatusAndEncodersComeFromSnmpOrFallBackToTheConfiguredMaximum()
        {
            using (var devices = new VideoServerDevices(3))
            {
                // Server is looked up by its giga1 address only.
                var north = (XServerEntity)devices.Manager.GetXServer(VideoServerDevices.Server("10.50.1.1"));
                // SNMP: 6 max, 1 used, one kept by multicam 12.5.
                Assert.Equal(5, north.MaxConnection);
                Assert.Equal(4, north.AvailableConnectionCount);
                Assert.Equal(new[] { "DNxHD 120", "XAVC Intra", "H.264 proxy" }, north.Encoders.Cast<XmlEncoder>().Select(e => e.Name));
                Assert.Equal(30, north.Encoders.Cast<XmlEncoder>().ElementAt(1).Settings.VideoCodec);

                // No agent answers for XS-SOUTH.
                var south = devices.Manager.GetXServer(VideoServerDevices.Server("10.50.2.1"), 1);
                // With no SNMP answer, the expected 2 rests on the configured maximum of 3 given
                // to VideoServerDevices and the 1 passed to GetXServer.
                Assert.Equal(2, south.AvailableConnectionCount);
                Assert.False(south.IsBusy);
            }
        }

        [Fact]
        public void ReservationsGoUpToTheCapacityAndReleaseFreesThem()
        {
            using (var devices = new VideoServerDevices())
            {
                var server = VideoServerDevices.Server("10.50.1.1");
                // Each call builds a request for count connections on XS-NORTH with no unavailable
                // servers.
                Func<int, XServerReservationParams> job = count => new XServerReservationParams
                {
                    Requirements = new Dictionary<IXmlXServer, int> { { server, count } },
                    // No estimate of connections in use: counts none.
                    EstimatedConnectionUsedCount = new Dictionary<IXmlXServer, Tuple<int, int>>(),
                    UnavailableServers = new List<IXServer>()
                };
                XServerReservationInfo info;
                // The first request is kept so that the same object can be handed to
                // ReleaseReservedXServerConnection.
                var first = job(3);

                // 3 then 1 reserved connections reach the 4 available connections the SNMP test
                // expects for XS-NORTH.
                Assert.True(devices.Manager.TryReserveXServerConnection(first, out info));
                Assert.True(devices.Manager.TryReserveXServerConnection(job(1), out info));
                // A further connection does not fit, and the failing reservation reports XS-NORTH
                // in info.UnavailableServers.
                Assert.False(devices.Manager.TryReserveXServerConnection(job(1), out info));
                Assert.Equal("XS-NORTH", info.UnavailableServers.Single().Name);

                // Releasing the first request frees its 3 connections, so a new request for 3 fits
                // again.
                devices.Manager.ReleaseReservedXServerConnection(first);
                Assert.True(devices.Manager.TryReserveXServerConnection(job(3), out info));
            }
        }

        [Fact]
        public void ServersAreFoundFromTheirAddressesAndFillJobGigaAddresses()
        {
            using (var devices = new VideoServerDevices())
            {
                // One of the three addresses is enough to find a server.
                Assert.Equal("XS-EAST", devices.Manager.GetXServerFrom(null, null, "10.50.4.2").Name);
                Assert.Equal("XS-SOUTH", devices.Manager.GetXServerFrom("127.0.0.62", null, null).Name);
                // An unknown address gives null here, whereas giga address resolution below
                // throws.
                Assert.Null(devices.Manager.GetXServerFrom(null, "10.9.9.9", null));

                var job = VideoServerDevices.Job("<Job><Medias><Clip id='101A' mtpc='127.0.0.61'/></Medias><Targets><Clip mtpc='127.0.0.63'/></Targets></Job>");
                // Resolution fills both giga addresses of the source server and giga1 of the
                // target server from their MTPC addresses.
                devices.Manager.GigaAddressResolver.ResolveGigaAddress(job);
                var source = ((IXmlSourceClip)((IXmlMediaSources)job.XmlSource).Medias.Single()).Server;
                Assert.Equal("10.50.1.1/10.50.1.2", source.GigaAddress1 + "/" + source.GigaAddress2);
                Assert.Equal("10.50.3.1", ((IXmlTargetClip)job.XmlTargets.Single()).Server.GigaAddress1);

                // An MTPC address no server has, and a clip with no MTPC address at all, both
                // throw ResolvingGigaAddressException.
                Assert.Throws<ResolvingGigaAddressException>(() => devices.Manager.GigaAddressResolver.ResolveGigaAddress(
                    VideoServerDevices.Job("<Job><Medias><Clip id='101A' mtpc='127.0.0.77'/></Medias></Job>")));
                Assert.Throws<ResolvingGigaAddressException>(() => devices.Manager.GigaAddressResolver.ResolveGigaAddress(
                    VideoServerDevices.Job("<Job><Medias><Clip id='101A'/></Medias></Job>")));
            }
        }
    }
}
