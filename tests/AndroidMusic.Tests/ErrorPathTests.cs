using Xunit;

namespace AndroidMusic.Tests
{
    /// <summary>
    /// Error paths as a listener meets them (a failed sign-in, no network); each ends in the app's own
    /// message for that kind of error, and the app goes on. One short run each from the launcher's start.
    /// </summary>
    public class ErrorPathTests
    {
        /// <summary>Opened with a link to the main page: sign in on the web page, then the main shell.</summary>
        private const string SignInToMain = "until 60 webView: web page http\nsubmit webView username=listener@example.org&password=open-sesame\nuntil 60 [5] Farewell Mix | Farewell Mix\n";

        private const string MainLink = "garvato://show/main/";

        // Signed out, the settings' sign-in with no network shows the network dialog; a sign-in page that
        // returns an error comes back to the app as a failed sign-in, shown once the listener leaves the page.
        [Fact]
        public void FailedSignInsShowTheirDialogs()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(SignInToMain +
                    "up\ntap NavigationDrawerSettingsButton\nuntil 30 [6] Signout button\npick SettingsList 6\nuntil 30 [0] Signin link\n" +
                    "net none\npick SettingsList 0\nuntil 30 Network unavailable error title\nshow\ntap DialogButton1\nnet wifi\n" +
                    "pick SettingsList 0\nuntil 60 webView: web page http\nfollow webView streamapp-auth://login/complete?error=server_error\n" +
                    // The failure shows nothing on the sign-in page: a fixed wait lets it reach the app before the page is left.
                    "wait 2\nback\nuntil 30 Authentication failed title\nshow", MainLink);

                Assert.Contains("DialogTitle: Network unavailable error title", LauncherRun.After(output, "net none"));
                string failed = LauncherRun.LastShow(output);
                Assert.Contains("activity: SettingsView", failed);
                Assert.Contains("DialogTitle: Authentication failed title", failed);
                Assert.DoesNotContain("[unhandled]", run.ErrorOutput);
            }
        }

        // A mix taken offline with no network fails for want of a network (a temporary failure), not as a full
        // disk.
        [Fact]
        public void MixTakenOfflineWithoutNetworkFailsForWantOfNetwork()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(SignInToMain +
                    "up\npick NavigationList 1\nuntil 60 [0] Genres | 3\npick genreList 0\nuntil 60 [2] Electro Pop | Take offline\n" +
                    "net none\ntap expanded_menu_first\nuntil 30 Mix taken offline\ntap DialogButton1\n" +
                    "back\nuntil 30 Network unavailable error title\ntap DialogButton1\nup\npick NavigationList 4\nuntil 60 [0] Guitar Anthems | Failed\nshow", MainLink);

                Assert.Contains("[0] Guitar Anthems | Failed", LauncherRun.LastShow(output));
            }
        }
    }
}
