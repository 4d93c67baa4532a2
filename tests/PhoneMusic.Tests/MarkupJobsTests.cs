using Xunit;

namespace PhoneMusic.Tests
{
    /// <summary>The player's and the store product page's commands that only their markup hands on.</summary>
    public class MarkupJobsTests
    {
        [Fact]
        public void ThePlayerJumpsToAQueuedSongAndShowsThePlayingSongsAlbum()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "tap MyMusicButton\nuntil 60 [0] Evening Mix\ntap Low Tide\nuntil 60 [2] Undertow\ntap Shoreline\nuntil 60 TrackTitle: \"Shoreline\"\n" +
                    "pick PlayerPivot 1\nuntil 60 [2] Undertow\ntap Undertow\nuntil 60 [audio] Playing: The Harbour Lights - Undertow\n" +
                    "until 30 TrackTitle: \"Undertow\"\ntap SongDetailsButton\nuntil 60 page: Nokia.Media.MusicClient.Pages.MyMusic.MyMusicAlbum\nshow");

                Assert.Contains("[audio] Playing: The Harbour Lights - Undertow", output);
                string album = LauncherRun.LastShow(output);
                Assert.Contains("page: Nokia.Media.MusicClient.Pages.MyMusic.MyMusicAlbum", album);
                Assert.Contains("TextBlock: \"Low Tide\"", album);
            }
        }

        [Fact]
        public void ASongsPageStopsItsClipAndOpensItsAlbumWhoseCreditSearchesTheStore()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "tap StoreButton\nuntil 60 ] Lanterns at Dusk\npick StorePivot 3\nuntil 60 [2] Jazz\ntap Jazz\nuntil 60 [1] Elbe Walk\ntap Elbe Walk\n" +
                    "until 60 TakenFromButton: \"Harbour Lights\"\ntap PlayClipButton\nuntil 60 [media] playing\ntap StopClipButton\nuntil 30 [media] stopped\n" +
                    "tap TakenFromButton\nuntil 60 ProductTitle: \"Harbour Lights\"\npick ProductDrilldownPivot 1\nuntil 60 [0] Mira Sol | Actor\nshow\n" +
                    "tap Mira Sol\nuntil 60 SearchBox: \"Mira Sol\"\nshow");

                Assert.Contains("[media] stopped http://127.0.0.1:", output);
                string album = LauncherRun.After(output, "show");
                Assert.Contains("productId=p205", album);
                Assert.Contains("[0] Mira Sol | Actor", album);
                Assert.Contains("searchText=Mira%20Sol", LauncherRun.LastShow(output));
            }
        }
    }
}
