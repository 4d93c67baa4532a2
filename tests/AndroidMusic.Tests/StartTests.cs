using Xunit;

namespace AndroidMusic.Tests
{
    /// <summary>
    /// The app starts as Android starts it (splash, app start, start-up page) on the stand-ins.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void LaunchShowsTheFarewellPageWithItsDialog()
        {
            using (var run = new LauncherRun())
            {
                string show = LauncherRun.LastShow(run.Run("until 60 DialogButton1: Cue the music button\nshow\nrequests"));

                // The app's start-up page after its configuration loads: the last-mix page with
                // the farewell dialog and its one button.
                Assert.Contains("activity: LastMixInfoView", show);
                Assert.Contains("DialogButton1: Cue the music", show);
                // The configuration (first-use data) came from the music-service stand-in.
                Assert.Contains("GET /1.x/devices/", show);
            }
        }

        [Fact]
        public void UnknownCommandIsReportedAndTheAppKeepsRunning()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run("tap NoSuchView\nuntil 60 activity: LastMixInfoView\nshow");

                Assert.Contains("no view named or showing \"NoSuchView\"", output);
                Assert.Contains("activity: LastMixInfoView", LauncherRun.LastShow(output));
            }
        }
    }
}
