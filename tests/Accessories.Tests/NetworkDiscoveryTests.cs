using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Nokia.DeviceHub.Discovery;
using Nokia.DeviceHub.Discovery.UPnP.Implementation;
using Nokia.DeviceHub.Discovery.Ws.Implementation;
using Nokia.DeviceHub.Models;
using Stubs.NetworkDevices;
using Xunit;

namespace Accessories.Tests
{
    /// <summary>
    /// UPnP and WS-Discovery through the app's own discoverers, against the network device stand-ins on this machine
    /// (the setting DEVICEHUB_DISCOVERY_ADDRESS points the multicast requests at 127.0.0.1; the SSDP and WS-Discovery ports
    /// are free ones of this machine, for the stand-ins and the discoverers alike).
    /// </summary>
    [Collection("network devices")]
    public class NetworkDiscoveryTests
    {
        private static readonly string SsdpPort = LauncherRun.FreeUdpPort().ToString();
        private static readonly string WsPort = LauncherRun.FreeUdpPort().ToString();

        static NetworkDiscoveryTests()
        {
            Environment.SetEnvironmentVariable("DEVICEHUB_DISCOVERY_ADDRESS", "127.0.0.1");
            Environment.SetEnvironmentVariable("DEVICEHUB_DISCOVERY_PORT_1900", SsdpPort);
            Environment.SetEnvironmentVariable("DEVICEHUB_DISCOVERY_PORT_3702", WsPort);
        }

        [Fact]
        public void UPnPDiscoveryFindsTheDevicesWithTheirDescription()
        {
            using (var server = new NetworkDeviceServer(NetworkDeviceServer.Load(null)))
            {
                server.Start();
                var found = Discover(new UPnPDiscoveryFactory().BuildDiscoverer());
                var server1 = found.FirstOrDefault(d => d.FriendlyName == "Living Room Media Server");
                Assert.NotNull(server1);
                Assert.Equal(DeviceType.MediaServer, server1.Type);
                Assert.Equal(DeviceType.TVDisplay, found.Single(d => d.FriendlyName == "Kitchen TV").Type);
                Assert.Contains("upnp GET /upnp/0/description.xml", server.Received);
            }
        }

        [Fact]
        public void WsDiscoveryFindsTheComputerWithItsMetadata()
        {
            using (var server = new NetworkDeviceServer(NetworkDeviceServer.Load(null)))
            {
                server.Start();
                var found = Discover(new WsDiscoveryFactory().BuildDiscoverer(Guid.NewGuid()));
                var pc = Assert.Single(found);
                Assert.Equal("OFFICE-PC", pc.FriendlyName);
                Assert.Contains(server.Received, line => line.StartsWith("ws GetMetadata"));
            }
        }

        [Fact]
        public void TheAppListsTheNetworkDevicesAmongTheNearbyOnes()
        {
            using (var server = new NetworkDeviceServer(NetworkDeviceServer.Load(null)))
            using (var run = new LauncherRun())
            {
                server.Start();
                run.Environment["DEVICEHUB_DISCOVERY_PORT_1900"] = SsdpPort;
                run.Environment["DEVICEHUB_DISCOVERY_PORT_3702"] = WsPort;
                run.MainPage();
                // A discovery round whose replies were missed is repeated within the fast mode's delays (up to 10 s).
                run.Until(o => LauncherRun.Nearby(o).Contains("Living Room Media Server"), seconds: 45);
                Assert.Contains(server.Received, line => line.StartsWith("upnp M-SEARCH"));
            }
        }

        [Fact]
        public void AfterADeviceWhoseMetadataCannotBeReadTheNextDeviceIsQueried()
        {
            var discoverer = new WsDiscoveryFactory().BuildDiscoverer(Guid.NewGuid());
            // A device answers the probe, then is gone: nothing listens at its address when its metadata is asked for.
            using (var gone = new UdpClient(new IPEndPoint(IPAddress.Loopback, int.Parse(WsPort))))
            {
                Task.Run(async () =>
                {
                    var probe = await gone.ReceiveAsync();
                    byte[] match = Encoding.UTF8.GetBytes(ProbeMatch(LauncherRun.FreeTcpPort()));
                    await gone.SendAsync(match, match.Length, probe.RemoteEndPoint);
                });
                Discover(discoverer);
            }
            // Stopped between the runs, as the app stops a discoverer, so the first run's socket is closed and done with.
            discoverer.Stop();
            Thread.Sleep(500);

            using (var server = new NetworkDeviceServer(NetworkDeviceServer.Load(null)))
            {
                server.Start();
                Assert.Contains(Discover(discoverer), d => d.FriendlyName == "OFFICE-PC");
            }
        }

        [Fact]
        public void ARoundStoppedEarlyLeavesTheNextRoundItsWholeDuration()
        {
            var discoverer = new UPnPDiscoveryFactory().BuildDiscoverer();
            // The first round is stopped at once: its socket is closed, which ends its exchange before its 2 s are up.
            Assert.True(discoverer.Discover(2000, d => { }, (x, args) => { }));
            discoverer.Stop();
            Thread.Sleep(1000);

            var watch = System.Diagnostics.Stopwatch.StartNew();
            Discover(discoverer);
            Assert.True(watch.ElapsedMilliseconds >= 1900, "the round ended after " + watch.ElapsedMilliseconds + " ms");
        }

        private static string ProbeMatch(int httpPort)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:wsa=\"http://schemas.xmlsoap.org/ws/2004/08/addressing\" xmlns:wsd=\"http://schemas.xmlsoap.org/ws/2005/04/discovery\">"
                + "<soap:Header><wsa:Action>http://schemas.xmlsoap.org/ws/2005/04/discovery/ProbeMatches</wsa:Action>"
                + "<wsa:MessageID>urn:uuid:" + Guid.NewGuid() + "</wsa:MessageID></soap:Header>"
                + "<soap:Body><wsd:ProbeMatches><wsd:ProbeMatch>"
                + "<wsa:EndpointReference><wsa:Address>urn:uuid:" + Guid.NewGuid() + "</wsa:Address></wsa:EndpointReference>"
                + "<wsd:Types>wsdp:Device pub:Computer</wsd:Types>"
                + "<wsd:XAddrs>http://127.0.0.1:" + httpPort + "/ws/0</wsd:XAddrs>"
                + "<wsd:MetadataVersion>1</wsd:MetadataVersion>"
                + "</wsd:ProbeMatch></wsd:ProbeMatches></soap:Body></soap:Envelope>";
        }

        private static List<IDevice> Discover(IDiscoverer discoverer)
        {
            var found = new List<IDevice>();
            var done = new ManualResetEventSlim();
            Assert.True(discoverer.Discover(2000, d => { lock (found) found.Add(d); }, (x, args) => done.Set()));
            Assert.True(done.Wait(TimeSpan.FromSeconds(20)), "discovery did not finish");
            lock (found) return found.ToList();
        }
    }
}
