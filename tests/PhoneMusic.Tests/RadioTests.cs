using System.Text.RegularExpressions;
using Xunit;

namespace PhoneMusic.Tests
{
    /// <summary>Job 3 (mix groups), job 4 (playing a mix through the audio agent), job 20 (taste profile).</summary>
    public class RadioTests
    {
        [Fact]
        public void MixGroupsListTheServicesMixesAndAGroupDrillsIn()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse + "tap MixRadioButton\nshow\ntap Genres\nwait 1\nshow");

                string mixes = LauncherRun.After(output, "show");
                Assert.Contains("Guitar Anthems", mixes);
                Assert.Contains("Late Night Jazz", mixes);
                string group = LauncherRun.LastShow(output);
                Assert.Contains("RadioDrilldown.xaml?categoryId=g400&categoryName=Genres", group);
                Assert.Contains("TextBlock GroupName: \"Genres\"", group);
                Assert.Contains("Electro Pop", group);
            }
        }

        [Fact]
        public void AMixPlaysThroughTheAgentPausesSkipsToItsLimitAndIsRemembered()
        {
            using (var phone = new LauncherRun())
            {
                phone.Run(LauncherRun.PassFirstUse);
                string output = phone.Run(
                    "tap MixRadioButton\ntap Guitar Anthems\nwait 1\nshow\ntap PauseButton\nshow\ntap PlayButton\n" +
                    "tap SkipForwardButton\ntap SkipForwardButton\ntap SkipForwardButton\ntap SkipForwardButton\ntap SkipForwardButton\ntap SkipForwardButton\n" +
                    "tap SkipForwardButton\nback\nback\ntap HistoryButton\nwait 3\nshow\n" +
                    "back\ntap NowPlayingButton\ntap ThumbsUpButton\nwait 1\nshow");

                string playing = LauncherRun.After(output, "show");
                Assert.Contains("[audio] agent Nokia.Media.AudioAgent.AudioPlayer loaded", output);
                Assert.Contains("TextBlock TrackTitle: \"Dusk Road\"", playing);
                Assert.Contains("TextBlock PlayStateText: \"Playing\"", playing);
                Assert.Contains("[audio] Paused: The Paper Lanterns - Dusk Road", output);
                Assert.Contains("TextBlock TrackPopularity: \"Like\"", output);
                // The free tier's six skips an hour (the service's store configuration): the seventh is refused.
                Assert.Equal(6, Regex.Matches(output, @"\[audio\] user action SkipNext").Count);
                Assert.Contains("[messagebox] Skip limit reached", output);
                int historyAt = output.IndexOf("page: Nokia.Media.MusicClient.Pages.PlayerHistory.PlayerHistory");
                Assert.True(historyAt > 0, output);
                string history = output.Substring(historyAt);
                Assert.Contains("Dusk Road | The Paper Lanterns | Guitar Anthems", history);
                Assert.Contains("Paper Heart | The Paper Lanterns | Guitar Anthems", history);
            }
        }

        [Fact]
        public void PlayMeWithoutATasteProfileAsksForArtistsThenPlaysTheirMix()
        {
            using (var phone = new LauncherRun())
            {
                phone.Run(LauncherRun.PassFirstUse);
                string output = phone.Run(
                    "tap PlayMeButton\nwait 1\nshow\ntap AddArtistButton\ntype SearchBox lantern\nenter SearchBox\nwait 2\n" +
                    "pick ResultsList 0\nwait 1\ntap PlayButton\nwait 2\nshow");

                Assert.Contains("page: Nokia.Media.MusicClient.Pages.FTU.SelectArtistsFTU", LauncherRun.After(output, "show"));
                string player = LauncherRun.LastShow(output);
                Assert.Contains("Pivot PlayerPivot: \"play me\"", player);
                Assert.Contains("TextBlock TrackArtist: \"The Paper Lanterns\"", player);
            }
        }
    }
}
