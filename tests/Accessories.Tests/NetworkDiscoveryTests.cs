using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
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
    /// (the setting DEVICEHUB_DISCOVERY_ADDRESS points the multicast requests at 127.0.0.1).
    /// </summary>
    [Collection("network devices")]
    public class NetworkDiscoveryTests
    {
        static NetworkDiscoveryTests()
        {
            Environment.SetEnvironmentVariable("DEVICEHUB_DISCOVERY_ADDRESS", "127.0.0.1");
            Environment.SetEnvironmentVariable("DEVICEHUB_DISCOVERY_PORT_1900", "41901");
            Environment.SetEnvironmentVariable("DEVICEHUB_DISCOVERY_PORT_3702", "43703");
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
                run.Environment["DEVICEHUB_DISCOVERY_PORT_1900"] = "41901";
                run.Environment["DEVICEHUB_DISCOVERY_PORT_3702"] = "43703";
                string output = run.Run(LauncherRun.AcceptFirstUse + "pick MainPagePivot 0\nwait 12\nshow");
                string main = output.Substring(output.LastIndexOf("page: Nokia.DeviceHub.Views.MainPage"));
                string nearby = main.Substring(main.IndexOf("nearbyDevicesLLS"));
                Assert.Contains("Living Room Media Server", nearby);
                Assert.Contains(server.Received, line => line.StartsWith("upnp M-SEARCH"));
            }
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
