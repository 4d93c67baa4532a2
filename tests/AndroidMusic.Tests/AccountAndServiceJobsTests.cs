using Xunit;

namespace AndroidMusic.Tests
{
    /// <summary>
    /// One short run per job, from the launcher's start on the stand-ins.
    /// </summary>
    public class AccountAndServiceJobsTests
    {
        private const string SignInShort = LauncherRun.SignIn;

        // The account page lists the service's offer with its free trial; the trial is
        // refused (402); "Buy" opens the package picker; a package is paid by operator billing on
        // the operator's page, which refuses (no credit): the purchase-failed dialog, nothing bought.
        [Fact]
        public void SubscriptionPurchasesAreRefusedAndTheFailureIsShown()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(SignInShort +
                    "open garvato://show/account/\nuntil 60 Try 1 month free | Buy\nshow\n" +
                    // The free-trial tap shows nothing of its own: a fixed wait lets it end.
                    "tap AcquireFreeTrialTextView\nwait 1\n" +
                    "tap AcquireSubscriptionTextView\nuntil 60 [1] £49.99 for 1 year\nshow\ntap £49.99 for 1 year\nuntil 60 Pay for o800-P1Y with your phone bill.\nshow\n" +
                    "submit OperatorBillingWebView msisdn=07700900123\nuntil 60 status=insufficientbalance\nback\nuntil 60 DialogTitle: Purchase failed\nshow\nrequests");

                // The header (free plan), the offer without an empty "Subscription:" line, the footer.
                string account = LauncherRun.After(output, "open garvato://show/account/");
                Assert.Contains("[0] Free | Mixes free of charge\n", account);
                Assert.Contains("[1] Premium | Try 1 month free | Buy\n", account);
                Assert.Contains("[2] Sub dialog subscription view page footer\n", account);
                string packages = LauncherRun.After(output, "tap AcquireSubscriptionTextView");
                Assert.Contains("activity: SubscriptionPackagesView \"Premium\"", packages);
                Assert.Contains("[1] £49.99 for 1 year", packages);
                Assert.Contains("Pay for o800-P1Y with your phone bill.", LauncherRun.After(output, "tap £49.99 for 1 year"));
                string result = LauncherRun.LastShow(output);
                Assert.Contains("activity: SubscriptionPackagesView", result);
                Assert.Contains("DialogTitle: Purchase failed", result);
                string requests = LauncherRun.After(output, "requests");
                Assert.Contains("POST /1.x/gb/users/6f1c1b2e-4f7d-4d52-9a3c-2b7e5c1d0a11/subscriptions/?token=local&lang=en -> 402", requests);
                Assert.Contains("POST /1.x/users/6f1c1b2e-4f7d-4d52-9a3c-2b7e5c1d0a11/payments/?token=local&lang=en -> 200", requests);
                Assert.Contains("POST /operatorbilling/pay?packageid=o800-P1Y", requests);
            }
        }

        // Settings: high quality over mobile data is switched on, a mix language is chosen
        // and sent to the service when the page is left; About leads to the open-source notice.
        // The signed-in listener's list has the account and sign-out rows instead of sign-in.
        [Fact]
        public void SettingsSwitchAudioQualityAndSendTheChosenLanguage()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(SignInShort +
                    "open garvato://show/main/\nuntil 60 [4] Home view offline mixes\nup\ntap NavigationDrawerSettingsButton\nuntil 60 [1] Audio quality | Wi-Fi: high, mobile data: standard\nshow\n" +
                    // The languages are sent when the page is left, which shows nothing: a fixed wait before the requests are read.
                    "pick SettingsList 1\nuntil 60 switchCellular: [ ]\ntap switchCellular\nback\npick SettingsList 2\nuntil 60 [1] [ ] Deutsch\ntap Deutsch\nback\nwait 2\nshow\nrequests\n" +
                    "pick SettingsList 5\nuntil 60 aboutLicensesTextView\ntap aboutLicensesTextView\nuntil 60 activity: OpenSourceView\nshow");

                string list = LauncherRun.After(output, "tap NavigationDrawerSettingsButton");
                Assert.Contains("[1] Audio quality | Wi-Fi: high, mobile data: standard", list);
                // Signed in, the list offers the account and sign-out, not sign-in.
                Assert.Contains("[0] Account view", list);
                Assert.Contains("[6] Signout button", list);
                Assert.DoesNotContain("Signin link", list);
                string settings = LauncherRun.After(output, "tap Deutsch");
                Assert.Contains("activity: SettingsView \"Settings\"", settings);
                Assert.Contains("[1] Audio quality | Wi-Fi: high, mobile data: high", settings);
                Assert.Contains("PUT /1.x/users/6f1c1b2e-4f7d-4d52-9a3c-2b7e5c1d0a11/preferences/languages/?token=local&lang=en -> 204", LauncherRun.After(output, "requests"));
                // About, then its open-source notice.
                Assert.Contains("activity: OpenSourceView", LauncherRun.LastShow(output));
            }
        }

        // Signing out on the open settings page turns its list into a signed-out listener's: the
        // sign-in entry first, no account or sign-out entries; that first entry asks for sign-in.
        [Fact]
        public void SignOutInSettingsShowsTheSignedOutList()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(SignInShort +
                    "open garvato://show/main/\nuntil 60 [4] Home view offline mixes\nup\ntap NavigationDrawerSettingsButton\nuntil 60 Signout button\n" +
                    "tap Signout button\nuntil 30 Signin link\nshow\npick SettingsList 0\nuntil 30 activity: AuthenticationView\nshow");

                string list = LauncherRun.After(output, "tap Signout button");
                Assert.Contains("[0] Signin link", list);
                Assert.DoesNotContain("Account view", list);
                Assert.DoesNotContain("Signout button |", list);
                Assert.DoesNotContain("Mix languages", list);
                Assert.Contains("activity: AuthenticationView", LauncherRun.LastShow(output));
            }
        }

        // The device registers for push at start; a push whose link the app can't open
        // shows nothing, one with an app link shows a notification whose tap opens the link.
        [Fact]
        public void PushRegistersTheDeviceAndAMappableLinkBecomesANotification()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(
                    "until 60 DialogButton1: Cue the music button\n" +
                    // The first push must show nothing: a fixed wait gives it time to (wrongly) show.
                    "push title=Lost;body=Nowhere;action=garvato://nothing/here\nwait 2\nnotifications\n" +
                    "push title=New mixes;body=Fresh mixes for you;action=garvato://show/main/\nuntil 60 Fresh mixes for you\nnotifications\n" +
                    "notification 2131493085\nuntil 60 activity: AuthenticationView\nshow\nrequests");

                Assert.DoesNotContain("Lost", output.Substring(output.IndexOf("> notifications")));
                Assert.Contains("[notification 2131493085] New mixes — Fresh mixes for you", LauncherRun.After(output, "notifications"));
                // The link needs a signed-in user: the app asks for sign-in first.
                Assert.Contains("activity: AuthenticationView", LauncherRun.LastShow(output));
                Assert.Contains("PUT /1.x/devices/000000000000000/?token=local&lang=en -> 201", LauncherRun.After(output, "requests"));
            }
        }

        // A mix whose play session carries an audio advert plays it first (no skip, no
        // thumbs), reports its impression and play events to the advert server, then the music.
        [Fact]
        public void AudioAdvertPlaysFirstAndIsTracked()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(SignInShort +
                    "open garvato://show/main/\nuntil 60 [4] Home view offline mixes\nup\npick NavigationList 2\nuntil 60 [0] Moods | 2\npick themeList 0\nuntil 60 [0] Sunday Morning | Take offline\n" +
                    "pick MixesList 0\nuntil 60 Sunday Morning {pause}\nnotifications\nuntil 60 player_song_name: The Ferryman\nshow\nrequests");

                Assert.Contains("Sunday Morning —  - Sunday Morning {pause}", LauncherRun.After(output, "notifications"));
                Assert.Contains("player_song_name: The Ferryman", LauncherRun.LastShow(output));
                string requests = LauncherRun.After(output, "requests");
                Assert.Contains("GET /adserver/ad900/impression -> 200", requests);
                Assert.Contains("GET /adserver/ad900/start -> 200", requests);
                Assert.Contains("GET /adserver/ad900/complete -> 200", requests);
            }
        }

        // Taking a mix offline is a high-priority user event: the analytics engine hands it to
        // the batcher, which sends it with the queued events to the user's history at the service.
        [Fact]
        public void MixDownloadSendsTheUserHistory()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(SignInShort +
                    "open garvato://show/main/\nuntil 60 [4] Home view offline mixes\nup\npick NavigationList 1\nuntil 60 [0] Genres | 3\npick genreList 0\nuntil 60 [2] Electro Pop | Take offline\n" +
                    // The batched history upload shows nothing: a fixed wait before the requests are read.
                    "tap expanded_menu_first\nuntil 60 \"Mix taken offline\"\nwait 6\nrequests");

                Assert.Contains("POST /2.x/users/6f1c1b2e-4f7d-4d52-9a3c-2b7e5c1d0a11/history/?token=local&lang=en -> 202", LauncherRun.After(output, "requests"));
            }
        }

        // The phone's search box gets artist suggestions from the app's provider (the
        // music service's suggestions); text that matches nothing gets none.
        [Fact]
        public void SystemSearchSuggestsArtists()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run("until 60 DialogButton1: Cue the music button\nsuggest pap\nsuggest zzzz");

                string suggestions = LauncherRun.After(output, "suggest pap");
                Assert.Contains("[0] The Paper Lanterns -> a100/The Paper Lanterns", suggestions);
                Assert.Contains("[1] Paper Kites of Ohm -> a101/Paper Kites of Ohm", suggestions);
                Assert.Contains("(no suggestions)", LauncherRun.After(output, "suggest zzzz"));
            }
        }
    }
}
