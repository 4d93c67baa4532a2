using System;
using Xunit;

namespace AndroidMusic.Tests
{
    /// <summary>
    /// The rows and pages that lacked the views their code looks up or binds, one launcher run
    /// shared by the items that follow on from each other.
    /// </summary>
    public class LayoutJobsTests
    {
        private const string SignInToMain = "until 60 webView: web page http\nsubmit webView username=listener@example.org&password=open-sesame\nuntil 60 [5] Farewell Mix | Farewell Mix\n";
        private const string MainLink = "garvato://show/main/";

        // A mix the listener creates, taken offline from the recent mixes, then refreshed and removed on the
        // offline page, whose row shows its state's text.
        private static readonly Lazy<string> CreatedMixRun = new Lazy<string>(() => Run(SignInToMain +
            "up\npick NavigationList 3\nuntil 60 createMixButton\ntap createMixButton\nuntil 60 activity: CreateAMixView\n" +
            "type artistSearchBox Harbour\nuntil 60 [0] Blue Harbour Quartet\npick artistSuggestionsList 0\nuntil 60 mixName: Blue Harbour Quartet\n" +
            "tap playMixButton\nuntil 60 player_mix_name: Blue Harbour Quartet\ntap playerMinimize\nuntil 60 [0] Blue Harbour Quartet | Take offline\n" +
            "tap expanded_menu_first\nuntil 60 Blue Harbour Quartet — Ready to play offline\ntap DialogButton1\nup\npick NavigationList 4\n" +
            "until 60 [0] Blue Harbour Quartet | 30 days left offline\ntap ib_row_navigation\nuntil 60 [0] Blue Harbour Quartet | Ready to play offline\n" +
            "tap ib_row_cancel\nuntil 60 DialogTitle: Delete offline mix confirmation title\ntap DialogButton1\nuntil 60 HowToLabel\nshow"));

        // A found artist's mix played from its search row, then the artist's page: all tracks and albums.
        private static readonly Lazy<string> SearchRun = new Lazy<string>(() => Run(SignInToMain +
            "up\npick NavigationList 2\nuntil 60 [0] Moods | 2\npick themeList 0\nuntil 60 [0] Sunday Morning | Take offline\nmenu 0\ntype searchView Paper\nenter searchView\nuntil 60 [1] The Paper Lanterns\ntap expanded_menu_first\n" +
            "until 60 player_mix_name: Paper Kites of Ohm\ntap playerMinimize\nuntil 60 activity: SearchBrowseView\npick artists_list_search 1\n" +
            "until 60 track_seeall\ntap track_seeall\nuntil 60 [5] Paper Heart (Single Edit) | Save track offline\n" +
            "back\nuntil 60 album_seeall\ntap album_seeall\nuntil 60 Lanterns at Dusk | Play\nshow"));

        [Fact]
        public void OfflineMixRowShowsItsStateAndIsRefreshedAndRemoved()
        {
            string output = CreatedMixRun.Value;
            Reached(output, "[0] Blue Harbour Quartet | 30 days left offline");
            Reached(output, "[0] Blue Harbour Quartet | Ready to play offline");
            Reached(output, "HowToLabel");
            Assert.DoesNotContain("[0] Blue Harbour Quartet", LauncherRun.LastShow(output));
        }

        [Fact]
        public void CreatedMixIsTakenOffline()
        {
            Reached(CreatedMixRun.Value, "Blue Harbour Quartet — Ready to play offline");
        }

        // Play me, made from the taste profile, taken offline and played with no network.
        [Fact]
        public void PlayMeIsTakenOfflineAndPlaysWithoutNetwork()
        {
            string output = Run(SignInToMain +
                "pick rvDataList 0\nuntil 60 genreSelectionNextButton: Continue (disabled)\npick genreSelectionList 2\ntap genreSelectionNextButton\n" +
                "until 60 artistSelectionSearchBox\ntype artistSelectionSearchBox Oak\nuntil 60 [0] Old Oak Ramblers\npick artistSelectionSuggestions 0\n" +
                "until 60 [0] [x] Old Oak Ramblers\ntap artistSelectionDoneButton\nuntil 60 artistSelectionContinueButton: Continue\n" +
                "tap artistSelectionContinueButton\nuntil 60 playMeButton: Play me\ntap takemixofflinebutton\nuntil 60 Play me — Ready to play offline\n" +
                "until 60 [0] Play me\nnet none\npick OfflineMixes 0\nuntil 60 player_mix_name: Play me\nshow");

            Reached(output, "Play me — Ready to play offline");
            Assert.Contains("player_mix_name: Play me", LauncherRun.LastShow(output));
        }

        [Fact]
        public void ArtistPageShowsAllItsTracksAndAlbums()
        {
            string output = SearchRun.Value;
            Reached(output, "[5] Paper Heart (Single Edit) | Save track offline");
            string albums = LauncherRun.LastShow(output);
            Assert.Contains("activity: ArtistItemsView \"Albums\"", albums);
            Assert.Contains("[1] Lanterns at Dusk | Play", albums);
        }

        [Fact]
        public void FoundArtistsMixPlaysFromItsRow()
        {
            Reached(SearchRun.Value, "player_mix_name: Paper Kites of Ohm");
        }

        /// <summary>The run came to `until 60 TEXT` and TEXT showed (no timeout).</summary>
        private static void Reached(string output, string text)
        {
            Assert.Contains("> until 60 " + text + "\n", output);
            Assert.DoesNotContain("timeout: '" + text + "'", output);
        }

        private static string Run(string commands)
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(commands, MainLink);
                Assert.DoesNotContain("[unhandled]", run.ErrorOutput);
                return output;
            }
        }
    }
}
