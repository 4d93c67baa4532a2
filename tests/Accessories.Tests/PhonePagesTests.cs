using System.Linq;
using Xunit;

namespace Accessories.Tests
{
    /// <summary>
    /// The app's own pages reached from the main page's menu and links: settings, help when an accessory can't be
    /// found, About and Feedback.
    /// </summary>
    public class PhonePagesTests
    {
        [Fact]
        public void TurningLocationOffStopsTrackingAndDropsTheStoredPositions()
        {
            using (var run = new LauncherRun())
            {
                run.MainPage();
                run.Do("menu 1");
                run.ShowUntil("LocationToggle: \"Use my location: On\"");
                run.Do("tap LocationToggle\nback\nmenu 1");
                run.ShowUntil("ToggleSwitch LocationToggle: \"Use my location: Off\"");
                run.ReceivedUntil(l => l == "gps-tracking off");
                Assert.Equal(new[] { "gps-tracking on", "gps-tracking off" }, run.Received.Where(l => l.StartsWith("gps-tracking")).ToArray());
                run.ReceivedUntil(l => l == "registry 00:1A:7D:DA:71:13 LastFoundAt=lat=XXXX###long=XXXX###time=13/12/2026 18:00:00");
            }
        }

        [Fact]
        public void CantFindTurnsBluetoothOffAndOnAndOpensWiFiSettings()
        {
            using (var run = new LauncherRun())
            {
                run.MainPage();
                run.Do("tap cantFindLink");
                run.ShowUntil("ToggleSwitch BtToggle: \"On\"");
                run.Do("tap BtToggle");
                run.ShowUntil("ToggleSwitch BtToggle: \"Off\"");
                run.Do("tap BtToggle");
                run.ShowUntil("ToggleSwitch BtToggle: \"On\"");
                Assert.Equal(new[] { "radio off", "radio on" }, run.Received.Where(l => l.StartsWith("radio")).ToArray());
                run.Do("tap WiFiButton");
                run.WaitUntil(() => run.ErrorOutput.Contains("[launcher] ms-settings-wifi:"));
            }
        }

        [Fact]
        public void AboutShowsTheVersionsAndFeedbackOpensTheFeedbackApp()
        {
            using (var run = new LauncherRun())
            {
                run.MainPage();
                run.Do("menu 2");
                string about = run.ShowUntil("TextBlock ServiceVersion: \"Service 1.0\"");
                Assert.Contains("TextBlock AppVersion: \"Version 1.0.0.0\"", about);
                run.Do("back\nmenu 3");
                run.WaitUntil(() => run.ErrorOutput.Contains("[launcher] nokiafeedback://app/?projectId="));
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
                withNfc.MainPage();
                withNfc.Do("tap cantFindLink");
                withNfc.ShowUntil("Tap your accessory to the NFC area of the phone.");
                withoutNfc.MainPage();
                withoutNfc.Do("tap cantFindLink");
                string hidden = withoutNfc.ShowUntil("ToggleSwitch BtToggle");
                Assert.DoesNotContain("NfcPanel", hidden);
            }
        }
    }
}
