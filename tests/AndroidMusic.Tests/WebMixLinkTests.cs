using Xunit;

namespace AndroidMusic.Tests
{
    /// <summary>
    /// Issue 48: the app opened with a web link to a mix, of the form http://HOST/mixes/GROUP/MIX, plays that mix.
    /// </summary>
    public class WebMixLinkTests
    {
        // The mix id is the segment after the group's; the group's (0) names no mix, and the service refuses its session.
        [Fact]
        public void OpenedWithAWebMixLinkPlaysTheMixAfterTheGroup()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(
                    "until 60 webView: web page http\nsubmit webView username=listener@example.org&password=open-sesame\nuntil 60 player_mix_name: Farewell Mix\nshow\nrequests",
                    "http://tunes.example/mixes/0/104358835");

                string show = LauncherRun.LastShow(output);
                Assert.Contains("activity: PlayerView", show);
                Assert.Contains("player_mix_name: Farewell Mix", show);
                string requests = LauncherRun.After(output, "requests");
                Assert.Contains("/adsplaysessions/", requests);
                Assert.DoesNotContain("-> 404", requests);
            }
        }
    }
}
