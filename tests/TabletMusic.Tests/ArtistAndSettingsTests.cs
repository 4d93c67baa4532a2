using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace TabletMusic.Tests
{
    /// <summary>The artist, favourites, gallery, search box, settings pane and survey jobs, one run each.</summary>
    public class ArtistAndSettingsTests
    {
        [Fact]
        public void ArtistPageShowsTheServicesBiographyAlbumsSongsGigsAndPlaysTheArtistMix()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.PassFirstUse + "search Blue\nuntil 60 SearchState: \"ResultsFound\"\npick Results 0\nuntil 60 Hamburg\nshow\ntap PlayArtistMixButton\n" + LauncherRun.UntilPlaying + "show");
                int second = output.LastIndexOf("> show");
                string artist = output.Substring(0, second);
                Assert.Contains("TextBlock BiographyText: \"Jazz quartet", artist);
                Assert.Matches(new Regex("TopAlbumsList\\s+items: 1\\s+\\[0\\] Harbour Lights"), artist);
                Assert.Matches(new Regex("TopSongsList\\s+items: 2"), artist);
                Assert.Matches(new Regex("GigList\\s+items: 1\\s+\\[0\\] [^\\n]*Hamburg"), artist);
                Assert.Contains("TextBlock PlaylistText: \"Blue Harbour Quartet\"", output.Substring(second));
            }
        }

        [Fact]
        public void AFavouriteArtistIsSentToTheServiceAndSeedsPlayMe()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.PassFirstUse + LauncherRun.SignIn
                    + "search Blue\nuntil 60 SearchState: \"ResultsFound\"\npick Results 0\nuntil 60 Hamburg\ntap FavouriteButton\nuntil 60 relationships/favourite/a103/\n"
                    + "back\nback\nback\npick RecentStations 0\n" + LauncherRun.UntilPlaying + "show");
                Assert.Contains("POST /1.x/users/a1000001/relationships/favourite/a103/", run.ErrorOutput);
                string shown = LauncherRun.LastShow(output);
                Assert.Contains("TextBlock PlaylistText: \"Play me\"", shown);
                Assert.Contains("TextBlock ArtistName: \"Blue Harbour Quartet\"", shown);
            }
        }

        [Fact]
        public void GallerySavesTheArtistsPictureAndSetsItAsLockScreen()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.PassFirstUse + "search Blue\nuntil 60 SearchState: \"ResultsFound\"\npick Results 0\nuntil 60 Hamburg\ntap GalleryButton\nuntil 60 a103/panorama1.png\nshow\n"
                    + "menu 0\nuntil 60 GET /images/a103/panorama1.png\nmenu 1\nuntil 60 The picture is now your lock screen.\nshow");
                Assert.Contains("a103/panorama1.png", output);
                Assert.True(File.Exists(Path.Combine(run.LocalState, "..", "PicturesLibrary", "Blue Harbour Quartet.jpg")));
                Assert.Contains("[lockscreen] picture set", run.ErrorOutput);
                Assert.Contains("dialog: \"The picture is now your lock screen.\"", LauncherRun.LastShow(output));
            }
        }

        [Fact]
        public void SearchBoxSuggestsFromTheServiceAndAChosenSuggestionIsSearched()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.PassFirstUse + "type SearchBox Blu\nuntil 60 result: Blue Harbour Quartet\nshow\npick SearchBox 2\nuntil 60 * Songs (1)\nshow\nback\n"
                    + "type SearchBox zzzqqq\ntap SearchBox\nuntil 60 q=zzzqqq&category=album\nshow");
                Assert.Contains("TextBlock SearchState: \"NoResultsFound\"", LauncherRun.LastShow(output));
                output = output.Substring(0, output.LastIndexOf("> show"));
                int second = output.LastIndexOf("> show");
                Assert.Matches(new Regex("SearchBox SearchBox: \"Blu\"\\s+items: 3\\s+\\[0\\] result: Blue Harbour Quartet"), output.Substring(0, second));
                Assert.Contains("GET /1.x/gb/suggestions/?token=local&q=Blu", run.ErrorOutput);
                string results = output.Substring(second);
                Assert.Contains("TextBlock ResultsTitle: \"Search results title format: Fog Horn Blues\"", results);
                Assert.Contains("[0] * Songs (1)", results);
            }
        }

        [Fact]
        public void SettingsPaneOpensAboutLicenceAndUsageDataWhoseSwitchTurnsAnalyticsOff()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.PassFirstUse + "settings\ntap Settings about link\ntap LicenseButton\nuntil 60 About license text\nshow\nback\nback\n"
                    + "settings\ntap Settings usage data\ntap MusicAnalyticsSwitch\nshow");
                int second = output.LastIndexOf("> show");
                Assert.Contains("TextBlock AboutVersion: \"About version prefix: 1.0.0.0\"", output.Substring(0, second));
                Assert.Contains("TextBlock LicenseText: \"About license text\"", output.Substring(0, second));
                Assert.Contains("ToggleSwitch MusicAnalyticsSwitch: \"[ ] \"", output.Substring(second));
            }
        }

        [Fact]
        public void HelpAndSupportOpensTheSupportPageOfThisMachinesSettings()
        {
            using (var service = new MusicService.MusicServiceHost())
            using (var run = new LauncherRun())
            {
                // A music service the setting names (its address ends with "/"): the page is one of its pages.
                service.Start();
                run.Environment["MUSIC_API_BASE_URL"] = service.BaseAddress;
                run.Run(LauncherRun.PassFirstUse + "settings\ntap Settings help and support link\nuntil 60 [launcher]");
                Assert.Contains("[launcher] " + service.BaseAddress + "support\n", run.ErrorOutput.Replace("\r", string.Empty));
                Assert.DoesNotContain("No support page is configured", run.DebugLog);
            }
        }

        [Fact]
        public void FeedbackSurveyWaitsForARatingThenSendsItToTheSurveyServer()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.PassFirstUse + "settings\ntap Settings feedback link\ntap SubmitButton\n"
                    + "type RatingSlider 9\ntype CommentsBox Lovely mixes\ntap SubmitButton\nuntil 60 Nps thanks page title\nshow");
                Assert.Contains("error: InvalidOperationException: 'SubmitButton' is disabled.", output);
                Assert.Contains("dialog: \"Nps thanks page title\"", LauncherRun.LastShow(output));
                Assert.Matches(new Regex(@"\[nps\] GET /api\.php\?projid=tablet-music-survey&[^ ]*rec=9&fb-text=Lovely%20mixes[^ ]* -> 200"), run.ErrorOutput);
            }
        }
    }
}
