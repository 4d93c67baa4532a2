using Xunit;

namespace AndroidMusic.Tests
{
    /// <summary>
    /// One short run per job, from the launcher's start on the stand-ins.
    /// </summary>
    public class JobTests
    {
        // Sign in on the web page; a refused password keeps the page with the reason.
        [Fact]
        public void SignInRefusesAWrongPasswordThenSignsInAndPlays()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(
                    "until 60 DialogButton1: Cue the music button\ntap DialogButton1\nuntil 30 webView: web page http\nshow\n" +
                    "submit webView username=listener@example.org&password=wrong\nuntil 30 Wrong username or password\nshow\n" +
                    "submit webView username=listener@example.org&password=open-sesame\nuntil 60 player_song_name: Dusk Road\nrequests");

                string signInPage = LauncherRun.After(output, "submit webView username=listener@example.org&password=wrong");
                Assert.Contains("activity: AuthenticationView", signInPage);
                Assert.Contains("Wrong username or password", signInPage);

                // The code went to the token service and the farewell mix's play session was made.
                string requests = LauncherRun.After(output, "requests");
                Assert.Contains("POST /1.x/authorize?", requests);
                Assert.Contains("-> 302", requests);
                Assert.Contains("POST /1.x/authorize/oauth/token/", requests);
                Assert.Contains("/adsplaysessions/", requests);
            }
        }

        // The farewell page's mix plays in the playback service; the player shows it.
        [Fact]
        public void CueTheMusicPlaysTheFarewellMixInThePlayer()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.SignInAndPlay + "show\nnotifications");

                string show = LauncherRun.LastShow(output);
                Assert.Contains("activity: PlayerView", show);
                Assert.Contains("player_song_name: Dusk Road", show);
                Assert.Contains("player_artist_name: The Paper Lanterns", show);
                Assert.Contains("player_mix_name: Farewell Mix", show);
                // The playback service's notification offers pause while the track plays.
                Assert.Contains("Dusk Road — The Paper Lanterns - Farewell Mix {dislike, pause, next, like}", LauncherRun.After(output, "notifications"));
            }
        }

        // Pause from the player; the service pauses and its notification offers play.
        [Fact]
        public void PauseInThePlayerPausesThePlaybackService()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.SignInAndPlay + "tap playerPause\nuntil 60 playerPlay\nshow\nnotifications");

                Assert.Contains("playerPlay", LauncherRun.LastShow(output));
                Assert.Contains("{dislike, play, next, like}", LauncherRun.After(output, "notifications"));
            }
        }

        // A headset button reaches the playback service outside the app's screens.
        [Fact]
        public void HeadsetButtonPausesPlayback()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.SignInAndPlay + "media playpause\nuntil 60 playerPlay\nnotifications");

                Assert.Contains("{dislike, play, next, like}", LauncherRun.After(output, "notifications"));
            }
        }

        // Six skips an hour; the seventh is not made and the notification drops "next".
        [Fact]
        public void SkipsStopAtTheSkipLimit()
        {
            using (var run = new LauncherRun())
            {
                string skips = string.Concat(System.Linq.Enumerable.Select(new[] { "Midnight Sun", "Tidal Glow", "Paper Heart", "Sauna Song", "Last Light", "Ice Roads" },
                    song => "tap playerSkipforward\nuntil 60 player_song_name: " + song + "\n"));
                // The seventh skip is refused and nothing changes, so a fixed wait gives it time to (wrongly) happen.
                string output = run.Run(LauncherRun.SignInAndPlay + "show\n" + skips + "show\ntap playerSkipforward\nwait 1\nshow\nnotifications");

                string afterSix = LauncherRun.LastShow(output);
                // The skips-left count shows once skipping is restricted.
                Assert.Contains("player_skips_left: 0", afterSix);
                // The sixth skip reached Ice Roads; the seventh changed nothing.
                Assert.Contains("player_song_name: Ice Roads", afterSix);
                Assert.Contains("Ice Roads — Mira Sol - Farewell Mix {dislike, pause, like}", LauncherRun.After(output, "notifications"));
            }
        }

        // A deep link to the main page opens the shell with its drawer and home list.
        [Fact]
        public void DeepLinkToMainShowsHomeAndTheDrawer()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.SignInAndPlay + "open garvato://show/main/\nuntil 60 [4] Home view offline mixes\nshow");

                string show = LauncherRun.LastShow(output);
                Assert.Contains("activity: MainContainerView", show);
                Assert.Contains("NavigationList", show);
                Assert.Contains("Guitar Anthems", show);
                Assert.Contains("Late Night Jazz", show);
                Assert.Contains("[4] Home view offline mixes", show);
            }
        }

        // The app opened with a link to a mix plays it (after sign-in).
        [Fact]
        public void OpenedWithAMixLinkPlaysTheMix()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(
                    "until 60 webView: web page http\nshow\nsubmit webView username=listener@example.org&password=open-sesame\nuntil 60 player_mix_name: Farewell Mix\nshow",
                    "garvato://play/mix/104358835");

                Assert.Contains("activity: AuthenticationView", LauncherRun.After(output, "until 60 webView"));
                string show = LauncherRun.LastShow(output);
                Assert.Contains("activity: PlayerView", show);
                Assert.Contains("player_mix_name: Farewell Mix", show);
            }
        }

        // A link to a mix the service does not have plays nothing; the app says so (its
        // invalid-mix dialog, on the page the link opened) and its OK goes on to the start page.
        [Fact]
        public void LinkToAnUnknownMixDoesNotPlay()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.SignInAndPlay + "tap playerPause\nuntil 60 playerPlay\nrequests\nopen garvato://play/mix/999\n" +
                    "until 60 Invalid mix error title\nshow\ntap DialogButton1\nuntil 60 activity: LastMixInfoView\nshow\nrequests");

                // The session for the unknown mix is refused by the service.
                string requests = LauncherRun.After(output, "requests");
                Assert.Contains("/adsplaysessions/", requests);
                Assert.Contains("-> 404", requests);
                Assert.Contains("DialogTitle: Invalid mix error title", LauncherRun.After(output, "until 60 Invalid mix error title"));
                Assert.Contains("activity: LastMixInfoView", LauncherRun.LastShow(output));
                Assert.DoesNotContain("[unhandled]", run.ErrorOutput);
            }
        }
        // The drawer's genres page lists the service's genre groups (not the other groups); a group's
        // mixes; one plays.
        [Fact]
        public void GenresPageListsGroupsAndAGroupsMixPlays()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.SignInAndPlay +
                    "open garvato://show/main/\nuntil 60 [4] Home view offline mixes\nup\npick NavigationList 1\nuntil 60 [0] Genres | 3\nshow\n" +
                    "pick genreList 0\nuntil 60 [2] Electro Pop | Take offline\nshow\npick MixesList 1\nuntil 60 player_artist_name: Blue Harbour Quartet\nshow");

                string genres = LauncherRun.After(output, "pick NavigationList 1");
                genres = genres.Substring(0, genres.IndexOf("> pick genreList 0", System.StringComparison.Ordinal));
                Assert.Contains("[0] Genres | 3", genres);
                Assert.DoesNotContain("Moods", genres);
                string group = LauncherRun.After(output, "pick genreList 0");
                Assert.Contains("activity: RadioGroupDrilldownView \"Genres\"", group);
                Assert.Contains("[1] Late Night Jazz", group);
                string player = LauncherRun.LastShow(output);
                Assert.Contains("player_mix_name: Late Night Jazz", player);
                Assert.Contains("player_artist_name: Blue Harbour Quartet", player);
            }
        }
    }
}
