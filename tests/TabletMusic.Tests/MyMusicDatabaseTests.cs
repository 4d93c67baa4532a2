using System.IO;
using Xunit;

namespace TabletMusic.Tests
{
    /// <summary>My Music data: the library's database on the tablet.</summary>
    public class MyMusicDatabaseTests
    {
        [Fact]
        public void ACorruptMyMusicDatabaseIsRecreatedAndTheLibraryShows()
        {
            using (var run = new LauncherRun())
            {
                // A damaged database file in the app's local folder: the app deletes it, builds a new one and scans the library.
                Directory.CreateDirectory(run.LocalState);
                File.WriteAllText(Path.Combine(run.LocalState, "Nokia.MyMusic.db"), new string('x', 4096));
                string output = run.Run(LauncherRun.PassFirstUse + "tap SeeAllMyMusicButton\nuntil 60 Midnight Sun\nshow");
                Assert.Contains("[1] Midnight Sun", LauncherRun.LastShow(output));
            }
        }
    }
}
