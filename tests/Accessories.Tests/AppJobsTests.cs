using System.IO;
using System.Linq;
using Xunit;

namespace Accessories.Tests
{
    /// <summary>
    /// The app-level jobs (launch, storage, service update, charging plate, settings), driven through the launcher.
    /// </summary>
    public class AppJobsTests
    {
        [Fact]
        public void NightModeOnTheChargingPlateIsStoredAndSentToTheServiceAgent()
        {
            using (var run = new LauncherRun())
            {
                run.Environment["DEVICEHUB_NOW"] = "23:30";
                string output = run.Run(LauncherRun.AcceptFirstUse + "pick MainPagePivot 0\ntap Wireless Charging Plate\nwait 5\ntap NightModeToggle\nwait 2\nshow");
                Assert.Contains("page: Nokia.DeviceHub.Views.WirelessChargingPlatePage", output);
                Assert.Contains("registry 00:1A:7D:DA:71:20 IsNightModeEnabled=1", run.Received);
                Assert.Contains("monitor-night-mode 22:00;07:00", run.Received);
                // 23:30 lies in the night: the plate's light is switched off.
                Assert.Equal("gatt-write 00:1A:7D:DA:71:20 99003303-0000-1000-8000-0002ee000001 00", run.Received.Last(l => l.StartsWith("gatt-write")));
            }
        }

        [Fact]
        public void PinnedTileOpensTheAccessorysDetails()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.AcceptFirstUse + "open /Pages/Device.xaml?address=00:1A:7D:DA:71:13\nwait 3\nshow");
                string last = output.Substring(output.LastIndexOf("page: "));
                Assert.StartsWith("page: Nokia.DeviceHub.Views.DeviceDetailsPage", last);
                Assert.Contains("\"Stereo Headset\"", last);
            }
        }

        [Fact]
        public void RenamedAccessoryKeepsItsNameInTheNextRun()
        {
            using (var run = new LauncherRun())
            {
                run.Run(LauncherRun.AcceptFirstUse + "pick MainPagePivot 0\ntap Stereo Headset\nwait 3\nmenu 2\nwait 1\ntype DeviceNameTextBox Car Headset\nmenu 0\nwait 2");
                string output = run.Run("wait 3\npick MainPagePivot 0\nshow");
                Assert.DoesNotContain("FTUPage", output);
                Assert.Contains("Car Headset", output);
            }
        }

        [Fact]
        public void UpdateTaskInstallsTheShippedServiceAndReloadsIt()
        {
            using (var run = new LauncherRun())
            {
                run.Run("task AppUpdateTask\nwait 2");
                Assert.Equal(new[] { "service unload", "service register service.plugin 3", "service load" },
                    run.Received.Where(l => l.StartsWith("service ") && !l.StartsWith("service config")).ToArray());
                Assert.Equal("1.1.0.0", File.ReadAllText(Path.Combine(run.Environment["DEVICEHUB_SERVICE_DIR"], "service.version")).Trim());
            }
        }

        [Fact]
        public void UpdateTaskDoesNothingWhenTheShippedServiceIsInstalled()
        {
            using (var run = new LauncherRun())
            {
                run.Run("task AppUpdateTask\nwait 2");
                int before = run.Received.Count;
                run.Run("task AppUpdateTask\nwait 2");
                Assert.DoesNotContain(run.Received.Skip(before), l => l == "service unload");
            }
        }

        [Fact]
        public void ThePlatesLightBrightnessIsWrittenToThePlateAndKeptAsTheUsersLevel()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.AcceptFirstUse + "pick MainPagePivot 0\ntap Wireless Charging Plate\nwait 4\npick ListPicker 2\nwait 2\nshow");
                Assert.Contains("[2] * ListPickerItem Low: \"Low\"", output);
                Assert.Contains("registry 00:1A:7D:DA:71:20 UserSetLightIntensity=1", run.Received);
                Assert.Equal("gatt-write 00:1A:7D:DA:71:20 99003303-0000-1000-8000-0002ee000001 01", run.Received.Last(l => l.StartsWith("gatt-write")));
            }
        }

        [Fact]
        public void AFirstConnectLinkOpensTheAccessorysDetailsAndAnUnknownOneTheMainPage()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.AcceptFirstUse +
                    "open /Protocol?encodedLaunchUri=nokia-accessories-first-connect%3A%2F%2FPeltori%3F00%3A1A%3A7D%3ADA%3A71%3A13\nwait 3\nshow\n" +
                    "open /Protocol?encodedLaunchUri=nokia-accessories-first-connect%3A%2F%2FNoSuchType%3F00%3A11%3A22%3A33%3A44%3A55\nwait 3\nshow");
                string[] pages = output.Split('\n').Where(l => l.StartsWith("page: ")).ToArray();
                Assert.StartsWith("page: Nokia.DeviceHub.Views.DeviceDetailsPage", pages[pages.Length - 2]);
                Assert.Contains("Pivot DetailsPivot: \"Stereo Headset\"", output);
                Assert.StartsWith("page: Nokia.DeviceHub.Views.MainPage", pages[pages.Length - 1]);
            }
        }
    }
}
