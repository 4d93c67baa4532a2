using System.Linq;
using Xunit;

namespace Accessories.Tests
{
    /// <summary>
    /// The app's own pages reached from the main page's menu and links: settings (job 8), help when an accessory can't be
    /// found (job 9), About and Feedback (job 18).
    /// </summary>
    public class PhonePagesTests
    {
        private const string Main = LauncherRun.AcceptFirstUse + "pick MainPagePivot 0\n";

        [Fact]
        public void TurningLocationOffStopsTrackingAndDropsTheStoredPositions()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(Main + "menu 1\nwait 1\ntap LocationToggle\nwait 1\nback\nwait 1\nmenu 1\nwait 1\nshow");
                Assert.Contains("ToggleSwitch LocationToggle: \"Use my location: Off\"", output.Substring(output.LastIndexOf("page: ")));
                Assert.Equal(new[] { "gps-tracking on", "gps-tracking off" }, run.Received.Where(l => l.StartsWith("gps-tracking")).ToArray());
                Assert.Contains("registry 00:1A:7D:DA:71:13 LastFoundAt=lat=XXXX###long=XXXX###time=13/12/2026 18:00:00", run.Received);
            }
        }

        [Fact]
        public void CantFindTurnsBluetoothOffAndOnAndOpensWiFiSettings()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(Main + "tap cantFindLink\nwait 2\nshow\ntap BtToggle\nwait 2\nshow\ntap BtToggle\nwait 2\nshow\ntap WiFiButton\nwait 1");
                var toggles = output.Split('\n').Where(l => l.Contains("ToggleSwitch BtToggle")).Select(l => l.Trim()).ToArray();
                Assert.Equal(new[] { "ToggleSwitch BtToggle: \"On\"", "ToggleSwitch BtToggle: \"Off\"", "ToggleSwitch BtToggle: \"On\"" }, toggles);
                Assert.Equal(new[] { "radio off", "radio on" }, run.Received.Where(l => l.StartsWith("radio")).ToArray());
                Assert.Contains("[launcher] ms-settings-wifi:", run.ErrorOutput);
            }
        }

        [Fact]
        public void AboutShowsTheVersionsAndFeedbackOpensTheFeedbackApp()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(Main + "menu 2\nwait 1\nshow\nback\nwait 1\nmenu 3\nwait 1");
                Assert.Contains("TextBlock AppVersion: \"Version 1.0.0.0\"", output);
                Assert.Contains("TextBlock ServiceVersion: \"Service 1.0\"", output);
                Assert.Contains("[launcher] nokiafeedback://app/?projectId=", run.ErrorOutput);
                Assert.Contains("appName=Accessories", run.ErrorOutput);
            }
        }

        [Fact]
        public void TheNfcHelpIsShownOnlyOnAPhoneWithNfc()
        {
            using (var withNfc = new LauncherRun())
            using (var withoutNfc = new LauncherRun())
            {
                withNfc.Environment["DEVICEHUB_NFC"] = "1";
                string shown = withNfc.Run(Main + "tap cantFindLink\nwait 2\nshow");
                string hidden = withoutNfc.Run(Main + "tap cantFindLink\nwait 2\nshow");
                Assert.Contains("Tap your accessory to the NFC area of the phone.", shown);
                Assert.DoesNotContain("NfcPanel", hidden);
            }
        }
    }
}
