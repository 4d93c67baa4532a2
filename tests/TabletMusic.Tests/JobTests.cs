using System.Text.RegularExpressions;
using Xunit;

namespace TabletMusic.Tests
{
    /// <summary>The jobs, one short run each, from the README start command.</summary>
    public class JobTests
    {
        [Fact]
        public void PlayingAFeaturedMixPlaysItsFirstTrackFromTheMusicService()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.PassFirstUse + "show\npick TopStations 0\n" + LauncherRun.UntilPlaying + "show");
                // The hub shuffles its featured mixes: the mix first shown at [0] is the one picked.
                string picked = Regex.Match(output.Substring(0, output.IndexOf("> pick")), "GridView TopStations\\s+items: \\d+\\s+\\[0\\] ([^\\r\\n]+)").Groups[1].Value;
                string main = LauncherRun.LastShow(output);
                Assert.NotEqual(string.Empty, picked);
                Assert.Contains("TextBlock PlaylistText: \"" + picked + "\"", main);
                Assert.Matches(new Regex("TextBlock TrackName: \"[^\"]+\""), main);
                Assert.Contains("Media Opened", run.DebugLog);
            }
        }

        [Fact]
        public void SearchCharmFindsAStandInArtistAndNothingForNonsense()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.PassFirstUse + "search Blue\nuntil 60 SearchState: \"ResultsFound\"\nshow\nsearch zzzqqq\nuntil 60 q=zzzqqq&category=album\nshow");
                int second = output.LastIndexOf("> search zzzqqq");
                string found = output.Substring(0, second);
                string none = output.Substring(second);
                Assert.Contains("page: Nokia.Entertainment.Music.Client.Views.Search.SearchResultsView", found);
                Assert.Contains("\"ResultsFound\"", found);
                Assert.Contains("Artists (1)", found);
                Assert.Contains("Blue Harbour Quartet", found);
                Assert.Contains("\"NoResultsFound\"", none);
                Assert.Contains("items: 0", none);
            }
        }

        [Fact]
        public void SettingsCharmListsTheAppsSettingsCommands()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.PassFirstUse + "settings\nshow");
                string shown = LauncherRun.LastShow(output);
                Assert.Contains("settings:", shown);
                Assert.Contains("command \"", shown);
            }
        }
            [Fact]
        public void SearchResultOpensTheArtistsPage()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.PassFirstUse + "search Blue\nuntil 60 SearchState: \"ResultsFound\"\npick Results 0\nuntil 60 Hamburg\nshow");
                string shown = LauncherRun.LastShow(output);
                Assert.Contains("page: Nokia.Entertainment.Music.Client.Views.MoreFromArtist.ArtistDetails", shown);
                Assert.Contains("TextBlock ArtistName: \"Blue Harbour Quartet\"", shown);
                Assert.Contains("HubSection GigsHubSection", shown);
            }
        }

        [Fact]
        public void BackReturnsToEachEarlierPageWithItsOwnData()
        {
            using (var run = new LauncherRun())
            {
                // Artist, search, another artist; going back goes back the app's way, so each earlier page loads its own data again.
                string output = run.Run(LauncherRun.PassFirstUse + "search Mira\nuntil 60 SearchState: \"ResultsFound\"\npick Results 0\nuntil 60 Singer and songwriter\n"
                    + "search Oak\nuntil 60 [0] Old Oak Ramblers\npick Results 0\nuntil 60 Folk band with fiddles\n"
                    + "back\nuntil 60 Search results title format: Oak\nshow\nback\nuntil 60 Singer and songwriter\nshow");
                int second = output.LastIndexOf("> show");
                string results = output.Substring(0, second);
                results = results.Substring(results.LastIndexOf("> show"));
                Assert.Contains("page: Nokia.Entertainment.Music.Client.Views.Search.SearchResultsView", results);
                Assert.Matches(new Regex("GridView Results\\s+items: 1\\s+\\[0\\] Old Oak Ramblers"), results);
                Assert.Contains("page: Nokia.Entertainment.Music.Client.Views.MoreFromArtist.ArtistDetails", output.Substring(second));
                Assert.Contains("TextBlock ArtistName: \"Mira Sol\"", output.Substring(second));
                Assert.DoesNotContain("error:", output);
            }
        }

        [Fact]
        public void InboxOpensFromTheHubAndBackReturnsToIt()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.PassFirstUse + "tap InboxButton\nuntil 60 Views.Inbox.InboxView\nshow\nback\nuntil 60 Views.MainPage\nshow");
                int back = output.LastIndexOf("> back");
                Assert.Contains("page: Nokia.Entertainment.Music.Client.Views.Inbox.InboxView", output.Substring(0, back));
                Assert.Contains("page: Nokia.Entertainment.Music.Client.Views.MainPage", output.Substring(back));
                Assert.DoesNotContain("error:", output);
            }
        }
            [Fact]
        public void PlayerSkipsToTheMixsNextTrackAndPauses()
        {
            using (var run = new LauncherRun())
            {
                // Mix m500 (its second track known) so the wait can end when the skip has led to the next track.
                string output = run.Run(LauncherRun.PassFirstUse + "open nokia-music://play/mix/?id=m500\n" + LauncherRun.UntilPlaying
                    + "show\ntap SkipForward\nuntil 60 [tile] Paper Heart\ntap Pause\nuntil 60 [media] Paused\nshow");
                int second = output.LastIndexOf("> show");
                string first = output.Substring(0, second);
                string after = output.Substring(second);
                string firstTrack = Regex.Match(first, "TextBlock TrackName: \"([^\"]+)\"").Groups[1].Value;
                string nextTrack = Regex.Match(after, "TextBlock TrackName: \"([^\"]+)\"").Groups[1].Value;
                Assert.NotEqual(string.Empty, firstTrack);
                Assert.NotEqual(string.Empty, nextTrack);
                Assert.NotEqual(firstTrack, nextTrack);
                Assert.Contains("SmartButton SkipForward: \"Next\"", after);
                Assert.Contains("MediaElementStateChanged: Paused", run.DebugLog);
            }
        }
            [Fact]
        public void CreatingAMixFromAnArtistPlaysItAndKeepsItUnderYourMixesAlsoAfterARestart()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.PassFirstUse + "tap CreateMixButton\ntype CreatePanelSearchBox Mira\nuntil 60 Mira Sol\nshow\npick ArtistSuggestions 0\ntap PlayMixButton\n" + LauncherRun.UntilPlaying + "show");
                int second = output.LastIndexOf("> show");
                Assert.Contains("[0] Mira Sol", output.Substring(0, second));
                string after = output.Substring(second);
                Assert.Contains("TextBlock PlaylistText: \"Mira Sol\"", after);
                Assert.Matches(new Regex("TextBlock ArtistName: \"Mira Sol\""), after);
                Assert.Contains("TextBlock CreateState: \"HiddenCreateState\"", after);

                // A restart on the same tablet: the mix is under Your mixes, and the music stand-in still knows the
                // anonymous user and the mix's session.
                string again = LauncherRun.LastShow(run.Run("until 60 PlaylistText: \"Mira Sol\"\npick CreatedStations 1\n" + LauncherRun.UntilPlaying + "show"));
                Assert.Contains("TextBlock PlaylistText: \"Mira Sol\"", again);
                Assert.Matches(new Regex("GridView CreatedStations\\s+items: 2\\s+\\[0\\] [^\\n]+\\s+\\[1\\] Mira Sol"), again);
                Assert.DoesNotContain(" -> 401", run.ErrorOutput);
            }
        }

        [Fact]
        public void ThePlayersRelatedListPlaysTheArtistsRadioAndATapOutsideTheCreatePanelPutsItAway()
        {
            using (var run = new LauncherRun())
            {
                // Mix m500 starts with The Paper Lanterns: the player lists that artist's radio first.
                string shown = LauncherRun.LastShow(run.Run(LauncherRun.PassFirstUse + "open nokia-music://play/mix/?id=m500\n" + LauncherRun.UntilPlaying
                    + "until 60 [0] The Paper Lanterns\npick PlayerRelatedStationsGridView 0\nuntil 60 PlaylistText: \"The Paper Lanterns\"\n"
                    + "tap CreateMixButton\ntype CreatePanelSearchBox Mira\nuntil 60 Mira Sol\npick ArtistSuggestions 0\ntap OutsidePanel\nshow"));
                Assert.Contains("TextBlock PlaylistText: \"The Paper Lanterns\"", shown);
                Assert.Contains("TextBlock CreateState: \"HiddenCreateState\"", shown);
                Assert.Matches(new Regex("GridView ChosenArtists\\s+items: 0"), shown);
            }
        }

        [Fact]
        public void AppLinksOpenASearchAndPlayAMix()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.PassFirstUse + "open nokia-music://search/anything/?term=Mira\nuntil 60 SearchState: \"ResultsFound\"\nshow\nopen nokia-music://play/mix/?id=m502\n" + LauncherRun.UntilPlaying + "show");
                int second = output.LastIndexOf("> open nokia-music://play");
                string search = output.Substring(0, second);
                Assert.Contains("Search results title format: Mira", search);
                Assert.Contains("[0] Mira Sol", search);
                Assert.Contains("TextBlock PlaylistText: \"Electro Pop\"", output.Substring(second));
            }
        }
            [Fact]
        public void AnalyticsRecordsFirstUsePlaysAndSkipsInTheAppsEventLog()
        {
            using (var run = new LauncherRun())
            {
                // The skip's event goes to a file and the next track of a shuffled mix is unknown: nothing shows to wait for.
                run.Run(LauncherRun.PassFirstUse + "pick TopStations 0\n" + LauncherRun.UntilPlaying + "tap SkipForward\nwait 2");
                string log = System.IO.File.ReadAllText(System.IO.Path.Combine(run.LocalState, "analytics", "events.log"));
                Assert.Contains("\"event\":\"UserHasAgreedToFtuTerms\"", log);
                Assert.Contains("\"event\":\"MixChosenToPlay\"", log);
                Assert.Contains("\"source\":\"Featured\"", log);
                Assert.Contains("\"event\":\"RadioSkip\"", log);
                Assert.Contains("\"premium\":false", log);
            }
        }
    }
}
