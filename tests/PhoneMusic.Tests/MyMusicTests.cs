using Xunit;

namespace PhoneMusic.Tests
{
    /// <summary>Job 12: the phone's own collection (the media library stand-in) by artist, album, song, genre and playlist.</summary>
    public class MyMusicTests
    {
        [Fact]
        public void TheCollectionIsListedAndASongPlaysThroughTheAgent()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse + "tap MyMusicButton\nuntil 60 [0] Evening Mix\nshow\ntap Crosswalk\n" +
                    "until 60 [audio] Playing: Cobalt Avenue - Crosswalk\nuntil 60 TrackTitle: \"Crosswalk\"\nshow");

                string library = LauncherRun.After(output, "show");
                Assert.Contains("[0] Cobalt Avenue | play", library);
                Assert.Contains("[2] Neon Streets | play", library);
                Assert.Contains("[0] Evening Mix | play", library);
                Assert.Contains("[audio] Playing: Cobalt Avenue - Crosswalk", output);
                Assert.Contains("TextBlock TrackTitle: \"Crosswalk\"", LauncherRun.LastShow(output));
            }
        }
    }
}
