using System.IO;
using System.Linq;
using Xunit;

namespace Accessories.Tests
{
    /// <summary>
    /// The app-level jobs (launch, storage, charging plate), driven through the launcher.
    /// </summary>
    public class AppJobsTests
    {
        internal const string Plate = "00:1A:7D:DA:71:20";
        private const string Headset = "00:1A:7D:DA:71:13";
        internal const string LightIntensity = "99003303-0000-1000-8000-0002ee000001";
        private const string BatteryLow = "99003304-0000-1000-8000-0002ee000001";

        /// <summary>Opens the charging plate's page from the main page; the page writes the user's light level to the plate.</summary>
        internal static void OpenPlate(LauncherRun run)
        {
            run.MainPage();
            run.Do("tap Wireless Charging Plate");
            run.ShowPage("WirelessChargingPlatePage");
            run.ReceivedUntil(l => l.StartsWith("gatt-write " + Plate + " " + LightIntensity));
        }

        [Fact]
        public void NightModeOnTheChargingPlateIsStoredAndSentToTheServiceAgent()
        {
            using (var run = new LauncherRun())
            {
                run.Environment["DEVICEHUB_NOW"] = "23:30";
                OpenPlate(run);
                run.Do("tap NightModeToggle");
                // 23:30 lies in the night: the plate's light is switched off.
                run.ReceivedUntil(l => l == "gatt-write " + Plate + " " + LightIntensity + " 00");
                Assert.Contains("registry " + Plate + " IsNightModeEnabled=1", run.Received);
                Assert.Contains("monitor-night-mode 22:00;07:00", run.Received);
                Assert.Equal("gatt-write " + Plate + " " + LightIntensity + " 00", run.Received.Last(l => l.StartsWith("gatt-write")));
            }
        }

        [Fact]
        public void ThePlatesLightBrightnessIsWrittenToThePlateAndKeptAsTheUsersLevel()
        {
            using (var run = new LauncherRun())
            {
                OpenPlate(run);
                run.Do("pick ListPicker 2");
                run.ReceivedUntil(l => l == "gatt-write " + Plate + " " + LightIntensity + " 01");
                run.ShowUntil("[2] * ListPickerItem Low: \"Low\"");
                Assert.Contains("registry " + Plate + " UserSetLightIntensity=1", run.Received);
                Assert.Equal("gatt-write " + Plate + " " + LightIntensity + " 01", run.Received.Last(l => l.StartsWith("gatt-write")));
            }
        }

        [Fact]
        public void APinnedAccessorysTileShowsItsBatteryAndFollowsARename()
        {
            using (var run = new LauncherRun())
            {
                run.OpenHeadset();
                Assert.Contains("[tile] created /Pages/PeltoriSettingsView.xaml?address=" + Headset + " Title=Stereo Headset Count=80", run.Do("menu 0"));
                run.ShowUntil("0: button \"Pin\" (disabled)");
                run.Do("menu 2\ntype DeviceNameTextBox Desk Headset\nmenu 0");
                run.WaitUntil(() => run.Output.Contains("[tile] updated /Pages/PeltoriSettingsView.xaml?address=" + Headset + " Title=Desk Headset Count=80"));
            }
        }

        [Fact]
        public void APinnedTileIsFoundInTheNextRunAndRemovingTheAccessoryDeletesIt()
        {
            using (var run = new LauncherRun())
            {
                run.OpenHeadset();
                run.Do("menu 0");
                run.WaitUntil(() => run.Output.Contains("[tile] created /Pages/PeltoriSettingsView.xaml?address=" + Headset));
                run.Quit();
                run.Do("pick MainPagePivot 0");
                run.Until(o => LauncherRun.MyDevices(o).Contains("Stereo Headset"));
                run.Do("tap Stereo Headset");
                run.ShowUntil("0: button \"Pin\" (disabled)");
                run.Do("menu 4");
                run.WaitUntil(() => run.Output.Contains("[tile] deleted /Pages/PeltoriSettingsView.xaml?address=" + Headset));
            }
        }

        [Fact]
        public void ThePlatesLowBatteryIndicationFollowsThePhonesBatteryWhileItsBatteryNotificationIsOn()
        {
            using (var run = new LauncherRun())
            {
                run.Environment["WP_POWER_SOURCE"] = "battery";
                run.Environment["WINRT_BATTERY_PERCENT"] = "25";
                OpenPlate(run);
                run.ReceivedUntil(l => l == "gatt-write " + Plate + " " + BatteryLow + " 01");
                run.Do("tap BatteryNotificationToggle");
                run.ReceivedUntil(l => l == "gatt-write " + Plate + " " + BatteryLow + " 00");
                Assert.Contains("registry " + Plate + " IsPhoneBatteryListener=0", run.Received);
                int before = run.Received.Count;
                run.Do("tap BatteryNotificationToggle");
                run.WaitUntil(() => run.Received.Skip(before).Contains("gatt-write " + Plate + " " + BatteryLow + " 01"));

                // The next run, the phone charged: the plate still shows the indication until the app clears it.
                run.Quit();
                before = run.Received.Count;
                run.Environment["WINRT_BATTERY_PERCENT"] = "80";
                run.Do("pick MainPagePivot 0");
                run.Until(o => LauncherRun.MyDevices(o).Contains("Wireless Charging Plate"));
                run.Do("tap Wireless Charging Plate");
                run.ShowPage("WirelessChargingPlatePage");
                run.WaitUntil(() => run.Received.Skip(before).Contains("gatt-write " + Plate + " " + BatteryLow + " 00"));
            }
        }

        [Fact]
        public void PinnedTileOpensTheAccessorysDetails()
        {
            using (var run = new LauncherRun())
            {
                run.Do(LauncherRun.AcceptFirstUse + "open /Pages/Device.xaml?address=00:1A:7D:DA:71:13");
                run.Until(o => LauncherRun.LastPage(o).StartsWith("page: Nokia.DeviceHub.Views.DeviceDetailsPage") && o.Contains("\"Stereo Headset\""));
            }
        }

        [Fact]
        public void AFirstConnectLinkOpensTheAccessorysDetailsAndAnUnknownOneTheMainPage()
        {
            using (var run = new LauncherRun())
            {
                run.Do(LauncherRun.AcceptFirstUse + "open /Protocol?encodedLaunchUri=nokia-accessories-first-connect%3A%2F%2FPeltori%3F00%3A1A%3A7D%3ADA%3A71%3A13");
                run.Until(o => LauncherRun.LastPage(o).StartsWith("page: Nokia.DeviceHub.Views.DeviceDetailsPage") && o.Contains("Pivot DetailsPivot: \"Stereo Headset\""));
                run.Do("open /Protocol?encodedLaunchUri=nokia-accessories-first-connect%3A%2F%2FNoSuchType%3F00%3A11%3A22%3A33%3A44%3A55");
                run.ShowPage("MainPage");
            }
        }

        [Fact]
        public void AFirstConnectLinkWithoutAnAddressOpensTheMainPage()
        {
            using (var run = new LauncherRun())
            {
                run.Do(LauncherRun.AcceptFirstUse + "open /Protocol?encodedLaunchUri=nokia-accessories-first-connect%3A%2F%2FPeltori");
                run.Until(o => LauncherRun.LastPage(o).StartsWith("page: Nokia.DeviceHub.Views.MainPage (/Protocol?encodedLaunchUri=nokia-accessories-first-connect"));
            }
        }

        [Fact]
        public void RenamedAccessoryKeepsItsNameInTheNextRun()
        {
            using (var run = new LauncherRun())
            {
                run.OpenHeadset();
                run.Do("menu 2\ntype DeviceNameTextBox Car Headset\nmenu 0");
                run.ShowUntil("DeviceName: \"Car Headset\"");
                run.ReceivedUntil(l => l == "registry " + Headset + " DEVICE_NICKNAME=Car Headset");
                run.Quit();
                Assert.DoesNotContain("FTUPage", run.Do("show"));
                run.Do("pick MainPagePivot 0");
                run.Until(o => LauncherRun.MyDevices(o).Contains("Car Headset"));
            }
        }
    }

    /// <summary>The service update task (001 AppUpdateTask) installs the shipped service component.</summary>
    public class ServiceUpdateTests
    {
        [Fact]
        public void UpdateTaskInstallsTheShippedServiceAndReloadsItOnceOnly()
        {
            using (var run = new LauncherRun())
            {
                run.Do("task AppUpdateTask");
                run.ReceivedUntil(l => l == "service load");
                Assert.Equal(new[] { "service unload", "service register service.plugin 3", "service load" },
                    run.Received.Where(l => l.StartsWith("service ") && !l.StartsWith("service config")).ToArray());
                Assert.Equal("1.1.0.0", File.ReadAllText(Path.Combine(run.Environment["DEVICEHUB_SERVICE_DIR"], "service.version")).Trim());

                // The next run finds the shipped service installed and leaves it be.
                run.Quit();
                int before = run.Received.Count;
                run.Do("task AppUpdateTask\nwait 0.5");
                Assert.DoesNotContain(run.Received.Skip(before), l => l == "service unload");
            }
        }

        [Fact]
        public void AboutShowsTheServiceVersionTheUpdateTaskInstalled()
        {
            // The service is installed with the phone's data (no DEVICEHUB_SERVICE_DIR): a fresh phone has the one it came with.
            using (var run = new LauncherRun())
            {
                run.Environment.Remove("DEVICEHUB_SERVICE_DIR");
                run.Do("task AppUpdateTask");
                run.ReceivedUntil(l => l == "service load");
                run.MainPage();
                run.Do("menu 2");
                run.ShowUntil("TextBlock ServiceVersion: \"Service 1.1.0.0\"");
            }
            using (var run = new LauncherRun())
            {
                run.Environment.Remove("DEVICEHUB_SERVICE_DIR");
                run.MainPage();
                run.Do("menu 2");
                run.ShowUntil("TextBlock ServiceVersion: \"Service 1.0\"");
            }
        }
    }
}
