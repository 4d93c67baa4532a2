using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace AndroidMusic.Tests
{
    /// <summary>
    /// A mix session paging on past its seed artist, the home-screen widget, a tap on a disabled view and an unpaid
    /// save of a found track: one short run each from the launcher's start on the stand-ins.
    /// </summary>
    public class PagingWidgetAndRefusalTests
    {
        /// <summary>Opened with a link to the main page: sign in on the web page, then the main shell.</summary>
        private const string SignInToMain = "until 60 webView: web page http\nsubmit webView username=listener@example.org&password=open-sesame\nuntil 60 [5] Farewell Mix | Farewell Mix\n";

        private const string MainLink = "garvato://show/main/";

        // A mix whose seed artist has two tracks asks the service for the next page once per track taken
        // (the step is the tracks taken since the last page: 1 each time), rather than asking again and again, and
        // goes on past the seed artist's tracks to other artists'.
        [Fact]
        public void AMixSessionPagesOnOneStepPerTrackPastItsSeedArtistsTracks()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.SignInAndPlay +
                    "open garvato://show/main/\nuntil 60 [2] Late Night Jazz\npick rvDataList 2\nuntil 60 Fog Horn Blues\nmedia next\nuntil 60 Elbe Walk\nmedia next\n" +
                    // A fixed wait gives a flood of page requests time to (wrongly) happen.
                    "until 60 player_song_name: Dusk Road\nwait 3\nshow\nrequests");

                string requests = LauncherRun.After(output, "requests");
                var pages = Regex.Matches(requests, @"adsplaysessions/(\w+)/\?\S*step=(\d+)").Cast<Match>().ToList();
                string mixSession = pages.Last().Groups[1].Value;
                var steps = pages.Where(m => m.Groups[1].Value == mixSession).Select(m => m.Groups[2].Value);
                Assert.Equal(new[] { "1", "1", "1" }, steps);
                Assert.Contains("player_song_name: Dusk Road", LauncherRun.After(output, "show"));
            }
        }

        // The home-screen widget shows the track the playback service plays, and follows a skip.
        [Fact]
        public void WidgetShowsThePlayingTrack()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.SignIn +
                    "widget\nuntil 60 [widget 1] trackName=Dusk Road\nmedia next\nuntil 60 [widget 1] trackName=Midnight Sun");

                string widget = LauncherRun.After(output, "widget");
                Assert.Contains("[widget 1] trackName=Dusk Road | artistName=The Paper Lanterns", widget);
                Assert.Contains("[widget 1] trackName=Midnight Sun | artistName=Mira Sol", widget);
                Assert.DoesNotContain("Tooltip player link alternative", widget);
            }
        }

        // A tap on the taste selection's Continue while it is disabled (no genre chosen) does nothing, as a
        // touch on a phone: the page stays and only the chosen genre is saved once Continue is enabled.
        [Fact]
        public void TapOnADisabledViewDoesNothing()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(SignInToMain +
                    "pick rvDataList 0\nuntil 60 genreSelectionNextButton: Continue (disabled)\ntap genreSelectionNextButton\nshow\n" +
                    "pick genreSelectionList 0\ntap genreSelectionNextButton\nuntil 60 [1] [ ] The Paper Lanterns\n" +
                    // The genre save shows nothing when it is done: a fixed wait before the requests are read.
                    "wait 3\nrequests", MainLink);

                Assert.Contains("activity: GenreSelectionView", LauncherRun.After(output, "show"));
                string requests = LauncherRun.After(output, "requests");
                Assert.Single(Regex.Matches(requests, @"PUT /1\.x/users/[^/]+/relationships/genres/"));
            }
        }

        // Saving a found track offline as a listener without a subscription: the service refuses its media
        // links, and the app's own path for a refused save runs (no error-log upload).
        [Fact]
        public void UnpaidSaveOfAFoundTrackIsRefusedByTheService()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(SignInToMain +
                    "up\npick NavigationList 1\nuntil 60 genreList\npick genreList 0\nuntil 60 [0] Guitar Anthems | Take offline\nmenu 0\ntype searchView Lanterns\nenter searchView\n" +
                    "until 60 \"Tracks (6)\"\ntap track_count_button\nuntil 60 \"[0] Dusk Road\"\ntap expanded_menu_first\n" +
                    // The refused save shows nothing: a fixed wait before the requests are read.
                    "wait 4\nrequests", MainLink);

                string requests = LauncherRun.After(output, "requests");
                Assert.Contains("/medialinks/?token=local&id=t300&quality=high&lang=en -> 403", requests);
                Assert.DoesNotContain("POST /1.x/logs", requests);
            }
        }
    }
}
