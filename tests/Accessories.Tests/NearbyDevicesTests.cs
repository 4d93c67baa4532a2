using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Nokia.DeviceHub.Discovery;
using Nokia.DeviceHub.Discovery.Ws.Implementation;
using Nokia.DeviceHub.Models;
using Stubs.NetworkDevices;
using Xunit;

namespace Accessories.Tests
{
    /// <summary>
    /// Nearby accessories and network devices as the app's discoverers find them: Bluetooth (012) on a simulated accessories
    /// file of the test's own, WS-Discovery (020) through its own discoverer against the network device stand-in on this
    /// machine.
    /// </summary>
    [Collection("network devices")]
    public class NearbyDevicesTests
    {
        [Fact]
        public void AHelmetInRangeIsListedNearby()
        {
            using (var run = new LauncherRun())
            {
                // Class of device 0x000710: major class wearable (7), minor class helmet (4).
                string file = Path.Combine(Path.GetDirectoryName(run.Environment["DEVICEHUB_ACCESSORIES_LOG"]), "helmet.json");
                File.WriteAllText(file, "[{ \"Address\": \"00:1A:7D:DA:71:40\", \"Name\": \"Bike Helmet\", \"ClassOfDevice\": 1808,"
                    + " \"LowEnergy\": false, \"Paired\": false, \"Connected\": false, \"InRange\": true, \"PinCode\": \"0000\","
                    + " \"Registry\": {}, \"Gatt\": {} }]");
                run.Environment["DEVICEHUB_ACCESSORIES"] = file;
                run.Do(LauncherRun.AcceptFirstUse + "pick MainPagePivot 0");
                run.Until(o => LauncherRun.Nearby(o).Contains("Bike Helmet"));
            }
        }

        [Fact]
        public void AfterADeviceWhoseMetadataCannotBeReadTheNextDeviceIsQueried()
        {
            // The discoverer keeps the WS-Discovery address of the process's first one: the port NetworkDiscoveryTests sets.
            RuntimeHelpers.RunClassConstructor(typeof(NetworkDiscoveryTests).TypeHandle);
            int wsPort = int.Parse(Environment.GetEnvironmentVariable("DEVICEHUB_DISCOVERY_PORT_3702"));
            var discoverer = new WsDiscoveryFactory().BuildDiscoverer(Guid.NewGuid());
            // A device answers the probe, then is gone: nothing listens at its address when its metadata is asked for.
            using (var gone = new UdpClient(new IPEndPoint(IPAddress.Loopback, wsPort)))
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
