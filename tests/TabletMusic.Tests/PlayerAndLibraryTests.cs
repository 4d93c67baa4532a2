using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace TabletMusic.Tests
{
    /// <summary>The player, offline, My Music, history, lyrics and scrobbling jobs, one run each.</summary>
    public class PlayerAndLibraryTests
    {
        [Fact]
        public void AudioQualitySettingChangesTheStreamsAskedForAndTheLastMixResumesOnTheNextStart()
        {
            using (var run = new LauncherRun())
            {
                string first = LauncherRun.LastShow(run.Run(LauncherRun.PassFirstUse
                    + "settings\ntap Music plus heading\ntap HighQualityOverWiFiSwitch\nback\npick TopStations 0\n" + LauncherRun.UntilPlaying + "show"));
                Assert.Matches(new Regex(@"radio/stations/[^?]+\?[^ ]*quality=normal"), run.ErrorOutput);
                string mix = Regex.Match(first, "TextBlock PlaylistText: \"([^\"]+)\"").Groups[1].Value;
                Assert.NotEqual(string.Empty, mix);

                // The mix resumes during the start, before the command loop sees what is written: the page is waited for.
                string second = LauncherRun.LastShow(run.Run("until 60 PlaylistText: \"" + mix + "\"\nshow"));
                Assert.Contains("TextBlock PlaylistText: \"" + mix + "\"", second);
            }
        }

        [Fact]
        public void OnTheMakersTabletTheFreeSkipLimitStopsTheSeventhSkipAndOffersTheSubscription()
        {
            using (var run = new LauncherRun())
            {
                // The firmware reports a serial number: the app keeps its skip count there (SkipManager, DeviceIdentifier).
                run.Environment["WINRT_SERIAL_NUMBER"] = "SN-0001";
                string output = run.Run(LauncherRun.PassFirstUse + "pick TopStations 0\n" + LauncherRun.UntilPlaying
                    + string.Concat(System.Linq.Enumerable.Repeat("tap SkipForward\n", 7))
                    + "until 60 skip limit reached\nshow\ntap Music plus start trial button\nuntil 60 Music plus trial period message\nshow");
                int second = output.LastIndexOf("> show");
                // The service's free tier allows 6 skips an hour: the seventh is refused with the upsell.
                Assert.Contains("dialog: \"Now playing skip limit reached message: 6\"", output.Substring(0, second));
                Assert.Contains("TextBlock FreeTrialPricePeriod: \"Music plus trial period message: 14\"", output.Substring(second));
            }
        }

        [Fact]
        public void AMixMadeOfflineDownloadsAndPlaysFromTheTablet()
        {
            using (var run = new LauncherRun())
            {
                // The app bar's commands are enabled from a hop through the thread pool, and an enabled menu item has no text
                // of its own for `until` to wait for: the wait gives that hop time.
                string output = run.Run(LauncherRun.PassFirstUse + "select TopStations 0\nwait 2\nmenu 2\nuntil 60 Notification download finished\npick OfflineStations 0\n" + LauncherRun.UntilPlaying + "show");
                string mix = Regex.Match(run.ErrorOutput, @"\[toast\] Notification download finished title \| (.+)").Groups[1].Value.Trim();
                Assert.NotEqual(string.Empty, mix);
                string shown = LauncherRun.LastShow(output);
                Assert.Contains("TextBlock PlaylistText: \"" + mix + "\"", shown);
                Assert.Matches(new Regex("GridView OfflineStations\\s+items: 1\\s+\\[0\\] " + Regex.Escape(mix)), shown);
                Assert.NotEmpty(Directory.GetFiles(Path.Combine(run.LocalState, "Offline"), "track_*.enc"));

                // The run ended on the saved mix: an offline start resumes it, and the saved mix plays again.
                run.Environment["WINRT_NETWORK"] = "offline";
                string again = LauncherRun.LastShow(run.Run("wait 3\npick OfflineStations 0\n" + LauncherRun.UntilPlaying + "show"));
                Assert.Contains("TextBlock PlaylistText: \"" + mix + "\"", again);
            }
        }

        [Fact]
        public void MyMusicPlaysAnAlbumOfTheLocalLibraryAsTheQueue()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.PassFirstUse + "tap SeeAllMyMusicButton\nuntil 60 Midnight Sun\nshow\npick Albums 1\ntap QueueButton\ntap SkipForward\nuntil 60 [tile] Sauna Song\nshow");
                int second = output.LastIndexOf("> show");
                Assert.Contains("[1] Midnight Sun", output.Substring(0, second));
                string shown = output.Substring(second);
                Assert.Contains("TextBlock TrackName: \"Sauna Song\"", shown);
                Assert.Matches(new Regex("ListView Queue\\s+items: 2\\s+\\[0\\] Midnight Sun\\s+\\[1\\] Sauna Song"), shown);
            }
        }

        [Fact]
        public void PlayedTracksShowInTheHistoryAndTheMixAmongRecentMixes()
        {
            using (var run = new LauncherRun())
            {
                // Mix m500 (its second track known) so the wait can end when the skip has led to the next track.
                string shown = LauncherRun.LastShow(run.Run(LauncherRun.PassFirstUse + "open nokia-music://play/mix/?id=m500\n" + LauncherRun.UntilPlaying
                    + "tap SkipForward\nuntil 60 [tile] Paper Heart\ntap HistoryButton\nshow"));
                string mix = Regex.Match(shown, "TextBlock PlaylistText: \"([^\"]+)\"").Groups[1].Value;
                Assert.Matches(new Regex("ListView HistoryGroups\\s+items: 1\\s+\\[0\\] " + Regex.Escape(mix) + " \\| [^|]+ \\| [^|]+ \\| "), shown);
                Assert.Matches(new Regex("GridView RecentStations\\s+items: 2\\s+\\[0\\] [^\\n]+\\s+\\[1\\] " + Regex.Escape(mix)), shown);
                // The live tile shows what plays (notifications).
                Assert.Matches(new Regex(@"\[tile\] [^|]+ \| [^|]+ \| " + Regex.Escape(mix) + " "), run.ErrorOutput);
            }
        }

        [Fact]
        public void LyricsOfASignedInUserFollowThePlayingTrack()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.PassFirstUse + LauncherRun.SignIn
                    + "open nokia-music://play/mix/?id=104358835\n" + LauncherRun.UntilPlaying + "tap SkipForward\nuntil 60 * Folded into a paper heart\nshow\n"
                    + "until 60 * I carried you through the rain\nshow");
                int second = output.LastIndexOf("> show");
                Assert.Contains("TextBlock TrackName: \"Paper Heart\"", output.Substring(0, second));
                Assert.Matches(new Regex("LyricsList\\s+items: 3, selected 0"), output.Substring(0, second));
                Assert.Matches(new Regex("LyricsList\\s+items: 3, selected 1\\s+\\[0\\] [^\\n]+\\s+\\[1\\] \\* I carried you through the rain"), output.Substring(second));
            }
        }

        [Fact]
        public void ThumbsUpAndSkipsReachTheUsersHistoryWithoutUnlikingTheNextTrack()
        {
            using (var run = new LauncherRun())
            {
                // Mix m500 (its second track known) so the wait can end when the skip has led to the next track.
                run.Run(LauncherRun.PassFirstUse + "open nokia-music://play/mix/?id=m500\n" + LauncherRun.UntilPlaying + "tap ThumbUpButton\ntap SkipForward\nuntil 60 [tile] Paper Heart");
                string liked = Regex.Match(run.ErrorOutput, "history [^:]+: .*\"action\":\"like\".*?\"product\":\\{\"id\":\"(t\\d+)\"").Groups[1].Value;
                Assert.NotEqual(string.Empty, liked);
                Assert.Matches(new Regex("\"action\":\"skip\"[^\\n]*\"id\":\"" + liked + "\""), run.ErrorOutput);
                Assert.DoesNotContain("\"action\":\"unlike\"", run.ErrorOutput);
            }
        }
    }
}
