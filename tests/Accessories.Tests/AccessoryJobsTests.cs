using System.IO;
using System.Linq;
using Xunit;

namespace Accessories.Tests
{
    /// <summary>
    /// The accessory jobs of the app, each driven through the launcher's commands on the simulated accessories.
    /// </summary>
    public class AccessoryJobsTests
    {
        private const string Headset = "00:1A:7D:DA:71:13";

        [Fact]
        public void DetailsShowStatusBatteryTimesAndASettingIsWrittenToTheAccessory()
        {
            using (var run = new LauncherRun())
            {
                string details = run.OpenHeadset();
                Assert.Contains("ConnectionStatus: \"connected\"", details);
                Assert.Contains("\"80%\"", details);
                Assert.Contains("ListPicker VoicePromptStatus", details);
                run.Do("pick VoicePromptStatus 1");
                run.ReceivedUntil(l => l == "set-property " + Headset + " VoicePromptStatus=0");
            }
        }

        [Fact]
        public void PairingWithTheRightPinPairsTheAccessory()
        {
            using (var run = new LauncherRun())
            {
                run.MainPage();
                run.Do("tap Portable Speaker");
                run.ShowUntil("ConnectHeader: \"Pair with Portable Speaker\"");
                run.Do("type PinEntryTextBox 0000\ntap OkButton");
                string details = run.ShowPage("DeviceDetailsPage");
                Assert.Contains("Portable Speaker", LauncherRun.LastPage(details));
                Assert.Contains("accept-pairing 00:1A:7D:DA:71:31 1 0000", run.Received);
            }
        }

        [Fact]
        public void AnAccessoryPairedInOneRunIsPairedInTheNext()
        {
            using (var run = new LauncherRun())
            {
                run.MainPage();
                run.Do("tap Portable Speaker");
                run.ShowUntil("ConnectHeader: \"Pair with Portable Speaker\"");
                run.Do("type PinEntryTextBox 0000\ntap OkButton");
                run.ShowPage("DeviceDetailsPage");
                run.Quit();
                run.Do("pick MainPagePivot 0");
                run.Until(o => LauncherRun.MyDevices(o).Contains("Portable Speaker"));
                Assert.Single(run.Received, l => l.StartsWith("accept-pairing "));
            }
        }

        [Fact]
        public void PairingWithAWrongPinLeavesTheAccessoryUnpaired()
        {
            using (var run = new LauncherRun())
            {
                run.MainPage();
                run.Do("tap Portable Speaker");
                run.ShowUntil("PinEntryTextBox");
                run.Do("type PinEntryTextBox 1234\ntap OkButton");
                run.ReceivedUntil(l => l == "accept-pairing 00:1A:7D:DA:71:31 1 1234");
                string main = run.ShowPage("MainPage");
                Assert.DoesNotContain(run.Received, line => line.StartsWith("registry 00:1A:7D:DA:71:31"));
                Assert.DoesNotContain("Portable Speaker", LauncherRun.MyDevices(main));
            }
        }

        [Fact]
        public void DisconnectFromTheDetailsAndConnectAgainFromTheList()
        {
            using (var run = new LauncherRun())
            {
                run.OpenHeadset();
                Assert.Contains("[messagebox] Disconnect: Disconnect Stereo Headset? -> OK", run.Do("menu 1"));
                run.ReceivedUntil(l => l == "disconnect " + Headset);
                run.Do("back");
                run.Until(o => LauncherRun.MyDevices(o).Contains("Stereo Headset | not connected"));
                run.Do("tap Stereo Headset");
                run.Until(o => LauncherRun.LastPage(o).StartsWith("page: Nokia.DeviceHub.Views.DeviceDetailsPage") && o.Contains("ConnectionStatus: \"connected\""));
                Assert.Equal(new[] { "disconnect " + Headset, "connect " + Headset },
                    run.Received.Where(line => line.EndsWith("connect " + Headset)).ToArray());
            }
        }

        [Fact]
        public void RemoveForgetsAndUnpairsTheAccessory()
        {
            using (var run = new LauncherRun())
            {
                run.OpenHeadset();
                run.Do("menu 4");
                run.ReceivedUntil(l => l == "unpair " + Headset);
                // The list is reloaded from storage: the other accessories keep their state (the plate stays connected).
                run.Until(o => LauncherRun.MyDevices(o).Contains("Wireless Charging Plate | connected") && !LauncherRun.MyDevices(o).Contains("Stereo Headset"));
            }
        }

        [Fact]
        public void RenamingToAnEmptyNameGivesTheAccessoryItsOwnNameBack()
        {
            using (var run = new LauncherRun())
            {
                run.OpenHeadset();
                run.Do("menu 2\ntype DeviceNameTextBox Desk\nmenu 0");
                run.ShowUntil("DeviceName: \"Desk\"");
                run.Do("menu 2\ntype DeviceNameTextBox \nmenu 0");
                run.ShowUntil("TextBlock DeviceName: \"Stereo Headset\"");
                Assert.Equal("registry " + Headset + " DEVICE_NICKNAME=Stereo Headset",
                    run.Received.Last(line => line.StartsWith("registry " + Headset + " DEVICE_NICKNAME=")));
            }
        }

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
    }
}
