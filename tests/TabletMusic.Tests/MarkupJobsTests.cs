using System.Text.RegularExpressions;
using Xunit;

namespace TabletMusic.Tests
{
    /// <summary>Parts that only the markup hands on, one run each.</summary>
    public class MarkupJobsTests
    {
        [Fact]
        public void TheHubsFeaturedMixesOpenTheMixesPage()
        {
            using (var run = new LauncherRun())
            {
                string shown = LauncherRun.LastShow(run.Run(LauncherRun.PassFirstUse + "tap More mixes\nuntil 60 Views.Radio.RadioStations\nshow"));
                Assert.Contains("page: Nokia.Entertainment.Music.Client.Views.Radio.RadioStations", shown);
                Assert.Matches(new Regex("GridView Stations\\s+items: 3"), shown);
            }
        }

        [Fact]
        public void TheMixesPageShowsTheMixGroupsAndPlaysAMixOfThePickedOne()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.PassFirstUse + "open nokia-music://show/mixes/\nuntil 60 GroupName: \"Genres\"\npick MixGroups 1\n"
                    + "until 60 GroupName: \"Moods\"\nshow\ntap Sunday Morning\nuntil 60 PlaylistText: \"Sunday Morning\"\nshow");
                Assert.Matches(new Regex("TextBlock GroupName: \"Moods\"\\s+ListView MixGroups\\s+items: 2, selected 1"), output);
                Assert.Contains("PlaylistText: \"Sunday Morning\"", LauncherRun.LastShow(output));
            }
        }

        [Fact]
        public void ATrackOfTheHistoryOpensItsDetailsAndIsBought()
        {
            using (var run = new LauncherRun())
            {
                // Late Night Jazz starts with Fog Horn Blues (album Harbour Lights).
                string output = run.Run(LauncherRun.PassFirstUse + LauncherRun.SignIn + "open nokia-music://play/mix/?id=m501\n" + LauncherRun.UntilPlaying
                    + "tap HistoryButton\npick HistoryTracks 0\nuntil 60 AlbumName: \"Harbour Lights\"\ntap HistoryButton\ntap Buy\nuntil 60 PaymentStateAddCard\nshow");
                Assert.Contains("TextBlock AlbumName: \"Harbour Lights\"", output);
                Assert.Contains("TextBlock ProductDescription: \"Fog Horn Blues\"", LauncherRun.LastShow(output));
            }
        }

        [Fact]
        public void AnArtistsGigOpensItsVenueOnTheMap()
        {
            using (var run = new LauncherRun())
            {
                run.Run(LauncherRun.PassFirstUse + "search Blue\nuntil 60 SearchState: \"ResultsFound\"\npick Results 0\nuntil 60 Hamburg\n"
                    + "tap Hafenhalle, Kai 3, Hamburg 20457\nuntil 60 [launcher]");
                Assert.Contains("[launcher] http://here.com/map=53.545,9.968,12/title=Hafenhalle", run.ErrorOutput);
            }
        }

        [Fact]
        public void MyMusicGroupsByArtistAndGenreAndPlaysAnOpenedAlbumFromItsSecondSong()
        {
            using (var run = new LauncherRun())
            {
                // The picker starts on artists: each artist's card heads its albums; by genre the sample library's
                // untagged songs stand under one card.
                string output = run.Run(LauncherRun.PassFirstUse + "tap SeeAllMyMusicButton\nuntil 60 [0] Mira Sol\nshow\npick GroupingModes 3\nuntil 60 [2] Lanterns at Dusk\nshow\n"
                    + "tap Midnight Sun\nuntil 60 [1] Sauna Song\npick AlbumSongs 1\nuntil 60 [tile] Sauna Song\nshow");
                Assert.Matches(new Regex("GridView Albums\\s+items: 4\\s+\\[0\\] Mira Sol\\s+\\[1\\] Midnight Sun\\s+\\[2\\] The Paper Lanterns"), output);
                Assert.Matches(new Regex("GridView Albums\\s+items: 3\\s+\\[0\\][^\\n]*\\s+\\[1\\] Midnight Sun\\s+\\[2\\] Lanterns at Dusk"), output);
                Assert.Contains("TextBlock TrackName: \"Sauna Song\"", LauncherRun.LastShow(output));
            }
        }
    }
}
