using Xunit;

namespace AndroidMusic.Tests
{
    /// <summary>
    /// A later start on the same phone (data folder) keeps the sign-in of the first.
    /// </summary>
    public class RestartTests
    {
        [Fact]
        public void SecondStartPlaysWithoutSigningInAgain()
        {
            using (var run = new LauncherRun())
            {
                run.Run(LauncherRun.SignIn);
                string output = run.Run("until 60 DialogButton1: Cue the music button\ntap DialogButton1\nuntil 60 player_song_name: Dusk Road\nshow\nrequests");

                Assert.Contains("player_song_name: Dusk Road", LauncherRun.LastShow(output));
                Assert.DoesNotContain("/authorize", LauncherRun.After(output, "requests"));
            }
        }
    }
}
