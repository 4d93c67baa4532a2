using System.Linq;
using Xunit;

namespace Accessories.Tests
{
    /// <summary>
    /// The accessory jobs of the app, each driven through the launcher's commands on the simulated accessories.
    /// </summary>
    public class AccessoryJobsTests
    {
        private const string OpenHeadset = LauncherRun.AcceptFirstUse + "pick MainPagePivot 0\ntap Stereo Headset\nwait 3\n";

        [Fact]
        public void DetailsShowStatusBatteryTimesAndASettingIsWrittenToTheAccessory()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(OpenHeadset + "show\npick VoicePromptStatus 1\nwait 1");
                string details = output.Substring(output.IndexOf("page: Nokia.DeviceHub.Views.DeviceDetailsPage"));
                Assert.Contains("ConnectionStatus: \"connected\"", details);
                Assert.Contains("\"80%\"", details);
                Assert.Contains("\"5 h\"", details);
                Assert.Contains("ListPicker VoicePromptStatus", details);
                Assert.Contains("set-property 00:1A:7D:DA:71:13 VoicePromptStatus=0", run.Received);
            }
        }

        [Fact]
        public void RenameStoresTheNewNameAndTheListShowsIt()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(OpenHeadset + "menu 2\nwait 1\ntype DeviceNameTextBox Desk Headset\nmenu 0\nwait 2\nback\nwait 1\nshow");
                string main = output.Substring(output.LastIndexOf("page: Nokia.DeviceHub.Views.MainPage"));
                Assert.Contains("Desk Headset", main.Substring(main.IndexOf("myDevicesList"), main.IndexOf("nearbyDevicesLLS") - main.IndexOf("myDevicesList")));
                Assert.Contains("registry 00:1A:7D:DA:71:13 DEVICE_NICKNAME=Desk Headset", run.Received);
            }
        }

        [Fact]
        public void PairingWithTheRightPinPairsTheAccessory()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.AcceptFirstUse + "pick MainPagePivot 0\ntap Portable Speaker\nwait 3\nshow\ntype PinEntryTextBox 0000\ntap OkButton\nwait 3\nshow");
                Assert.Contains("ConnectHeader: \"Pair with Portable Speaker\"", output);
                Assert.Contains("accept-pairing 00:1A:7D:DA:71:31 1 0000", run.Received);
                string last = output.Substring(output.LastIndexOf("page: "));
                Assert.StartsWith("page: Nokia.DeviceHub.Views.DeviceDetailsPage", last);
                Assert.Contains("Portable Speaker", last);
            }
        }

        [Fact]
        public void PairingWithAWrongPinLeavesTheAccessoryUnpaired()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.AcceptFirstUse + "pick MainPagePivot 0\ntap Portable Speaker\nwait 3\ntype PinEntryTextBox 1234\ntap OkButton\nwait 3\nshow");
                Assert.Contains("accept-pairing 00:1A:7D:DA:71:31 1 1234", run.Received);
                Assert.DoesNotContain(run.Received, line => line.StartsWith("registry 00:1A:7D:DA:71:31"));
                string main = output.Substring(output.LastIndexOf("page: Nokia.DeviceHub.Views.MainPage"));
                Assert.DoesNotContain("Portable Speaker", main.Substring(main.IndexOf("myDevicesList"), main.IndexOf("nearbyDevicesLLS") - main.IndexOf("myDevicesList")));
            }
        }

        [Fact]
        public void DisconnectFromTheDetailsAndConnectAgainFromTheList()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(OpenHeadset + "menu 1\nwait 3\nback\nwait 1\nshow\ntap Stereo Headset\nwait 4\nshow");
                Assert.Contains("[messagebox] Disconnect: Disconnect Stereo Headset? -> OK", output);
                string main = output.Substring(output.LastIndexOf("page: Nokia.DeviceHub.Views.MainPage"));
                Assert.Contains("Stereo Headset | not connected", main);
                Assert.Equal(new[] { "disconnect 00:1A:7D:DA:71:13", "connect 00:1A:7D:DA:71:13" },
                    run.Received.Where(line => line.EndsWith("connect 00:1A:7D:DA:71:13")).ToArray());
                string last = output.Substring(output.LastIndexOf("page: "));
                Assert.Contains("ConnectionStatus: \"connected\"", last);
            }
        }

        [Fact]
        public void RemoveForgetsAndUnpairsTheAccessory()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(OpenHeadset + "menu 4\nwait 4\nshow");
                Assert.Contains("unpair 00:1A:7D:DA:71:13", run.Received);
                string main = output.Substring(output.LastIndexOf("page: Nokia.DeviceHub.Views.MainPage"));
                Assert.DoesNotContain("Stereo Headset", main.Substring(main.IndexOf("myDevicesList"), main.IndexOf("nearbyDevicesLLS") - main.IndexOf("myDevicesList")));
            }
        }

        [Fact]
        public void RenamingToAnEmptyNameGivesTheAccessoryItsOwnNameBack()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(OpenHeadset + "menu 2\nwait 1\ntype DeviceNameTextBox Desk\nmenu 0\nwait 2\nmenu 2\nwait 1\ntype DeviceNameTextBox \nmenu 0\nwait 2\nshow");
                Assert.Contains("TextBlock DeviceName: \"Stereo Headset\"", output.Substring(output.LastIndexOf("page: ")));
                Assert.Equal("registry 00:1A:7D:DA:71:13 DEVICE_NICKNAME=Stereo Headset",
                    run.Received.Last(line => line.StartsWith("registry 00:1A:7D:DA:71:13 DEVICE_NICKNAME=")));
            }
        }
    }
}
