using Nokia.Media.MusicClient.Models.DeeplinkRedirect;
using Xunit;

namespace PhoneMusic.Tests
{
    /// <summary>Start-up, deep links and first-time use.</summary>
    public class StartTests
    {
        [Fact]
        public void FirstRunWelcomesSignsInThenOpensTheHomePanorama()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run("show\n" + LauncherRun.PassFirstUse + "show");

                Assert.Contains("page: Nokia.Media.MusicClient.Pages.FTU.WelcomePrompt", LauncherRun.After(output, "show"));
                string home = LauncherRun.LastShow(output);
                Assert.Contains("page: Nokia.Media.MusicClient.Pages.MainPage (/Pages/Main/MainPage.xaml)", home);
                Assert.Contains("Button MixRadioButton: \"mix radio\"", home);
            }
        }

        [Fact]
        public void FirstRunFromAPlayLinkMakesAnAnonymousAccountAndPlaysTheArtistsMix()
        {
            using (var phone = new LauncherRun())
            {
                phone.Settings["PHONEMUSIC_SERVICE_LOG"] = "1";
                string output = phone.Run("tap ContinueButton\nuntil 60 PlayStateText: \"Playing\"\nuntil 60 [voice] installed command sets:\nuntil 60 TrackArtist: \"Mira Sol\"\nshow\nback\nshow",
                    "musicclient:play?HistoryPlaybackContainerType=DeepLinkRadioStation&Artists=Mira%20Sol");

                // Nobody signed in: the app makes an anonymous account with the service and plays the link's mix with it.
                Assert.DoesNotContain("[unhandled]", output + phone.ErrorOutput);
                Assert.Contains("[music service] POST /1.x/authorize/oauth/token/", phone.ErrorOutput);
                Assert.Matches(@"\[music service\] POST /1\.x/users/[0-9a-f-]+/playsessions/\S* -> 200", phone.ErrorOutput);
                string player = LauncherRun.After(output, "show");
                Assert.Contains("page: Nokia.Media.MusicClient.Pages.Player", player);
                Assert.Contains("Pivot PlayerPivot: \"Mira Sol\"", player);
                Assert.Contains("TextBlock TrackArtist: \"Mira Sol\"", player);
                // The app's background checks of the session sign in silently: no sign-in page was opened, not even behind the player.
                Assert.DoesNotContain("page: Nokia.Noa.Sdk.View.ContainerPage", LauncherRun.LastShow(output));
            }
        }

        [Fact]
        public void AFirstStartFromAPlayLinkKeepsTheServicesSkipLimitAfterARestartAndSignIn()
        {
            using (var phone = new LauncherRun())
            {
                // The anonymous account's territory (gb, not the phone's US) reloads the store settings: the service's
                // configuration (six skips an hour) must then replace the default (none), also in the cache. After the
                // restart the app and the audio agent count skips under one territory: the seventh next is refused.
                phone.Run("tap ContinueButton\nuntil 60 PlayStateText: \"Playing\"",
                    "musicclient:play?HistoryPlaybackContainerType=DeepLinkRadioStation&Artists=Blue%20Harbour%20Quartet");
                string output = phone.Run("until 60 UserNameTextBox\ntype UserNameTextBox tester\ntype PasswordMaskedBox Passw0rd!\ntap SignInButton\n" +
                    "until 60 LaterButton\ntap LaterButton\nuntil 60 page: Nokia.Media.MusicClient.Pages.MainPage\ntap MixRadioButton\n" +
                    "until 60 [0] Guitar Anthems\ntap Guitar Anthems\nuntil 60 PlayStateText: \"Playing\"\ntap SkipForwardButton\nuntil 60 now playing Paper Heart\nuntil 60 TrackTitle: \"Paper Heart\"\nshow" +
                    "\ntap SkipForwardButton\nuntil 60 now playing Last Light\ntap SkipForwardButton\nuntil 60 now playing Static\ntap SkipForwardButton\n" +
                    "until 60 now playing Canal Street Lights\ntap SkipForwardButton\nuntil 60 now playing Paper Heart (Single Edit)\n" +
                    "tap SkipForwardButton\nuntil 60 now playing The Ferryman\ntap SkipForwardButton\nuntil 30 You can skip");

                int sixthSkip = output.IndexOf("[hub] now playing The Ferryman", System.StringComparison.Ordinal);
                Assert.True(sixthSkip > 0, output);
                Assert.DoesNotContain("Skip limit reached", output.Substring(0, sixthSkip));
                Assert.Contains("Skip limit reached: You can skip 6 tracks an hour.", output.Substring(sixthSkip));
                Assert.Contains("TextBlock TrackTitle: \"Paper Heart\"", LauncherRun.LastShow(output));
            }
        }

        [Fact]
        public void ARestartFromAPlayLinkCountsOnTheSkipsOfTheFirstStartsHour()
        {
            using (var phone = new LauncherRun())
            {
                // Three nexts in the first start and three after a restart from the same link use the anonymous account's
                // six an hour: the app and the audio agent (which read the phone's US at the restart) count and check them
                // under the account's territory, so the fourth next after the restart is refused with the message.
                const string Link = "musicclient:play?HistoryPlaybackContainerType=DeepLinkRadioStation&Artists=Neon%20Tidal";
                const string Nexts = "tap SkipForwardButton\nwait 4\ntap SkipForwardButton\nwait 4\ntap SkipForwardButton\nwait 4\n";
                phone.Run("tap ContinueButton\nuntil 60 PlayStateText: \"Playing\"\nwait 3\n" + Nexts, Link);
                string output = phone.Run("until 60 PlayStateText: \"Playing\"\nwait 3\n" + Nexts + "tap SkipForwardButton\nuntil 30 You can skip", Link);

                int fourth = output.LastIndexOf("> tap SkipForwardButton", System.StringComparison.Ordinal);
                Assert.DoesNotContain("Skip limit reached", output.Substring(0, fourth));
                Assert.Contains("Skip limit reached: You can skip 6 tracks an hour.", output.Substring(fourth));
            }
        }

        [Fact]
        public void ThePlayMeVoiceCommandPlaysTheListenersOwnMix()
        {
            using (var phone = new LauncherRun())
            {
                // The app installs its voice commands from its voice command definition file once it has started.
                string first = phone.Run(LauncherRun.PassFirstUse + "until 60 [voice] installed command sets:");
                Assert.Contains("ok", LauncherRun.After(first, "until 60 [voice] installed command sets:"));

                phone.Settings["PHONEMUSIC_SERVICE_LOG"] = "1";
                string output = phone.Run("until 60 PlayStateText: \"Playing\"\nshow",
                    "/Pages/LandingPage.xaml?voiceCommandName=playme&HistoryPlaybackContainerType=PlayMe");

                Assert.DoesNotContain("[unhandled]", output + phone.ErrorOutput);
                Assert.Matches(@"\[music service\] POST /1\.x/users/\S+/playsessions/\S* -> 200", phone.ErrorOutput);
                string player = LauncherRun.LastShow(output);
                Assert.Contains("Pivot PlayerPivot: \"play me\"", player);
                Assert.Contains("TextBlock PlayStateText: \"Playing\"", player);
            }
        }

        [Fact]
        public void TheSkipVoiceCommandSkipsThePlayingTrack()
        {
            using (var phone = new LauncherRun())
            {
                phone.Run(LauncherRun.PassFirstUse);
                // Nothing plays: the voice command opens the app home; while a mix plays it skips the track as next does.
                string output = phone.Run("until 60 MixRadioButton\nshow\ntap MixRadioButton\nuntil 60 [0] Guitar Anthems\ntap Guitar Anthems\n" +
                    "until 60 PlayStateText: \"Playing\"\nopen /Pages/LandingPage.xaml?voiceCommandName=skip\nuntil 60 now playing Paper Heart\nuntil 60 TrackTitle: \"Paper Heart\"\nshow",
                    "/Pages/LandingPage.xaml?voiceCommandName=skip");

                Assert.Contains("page: Nokia.Media.MusicClient.Pages.MainPage", LauncherRun.After(output, "show"));
                Assert.Contains("[audio] user action SkipNext", output);
                string player = LauncherRun.LastShow(output);
                Assert.Contains("Pivot PlayerPivot: \"Guitar Anthems\"", player);
                Assert.Contains("TextBlock TrackTitle: \"Paper Heart\"", player);
            }
        }

        [Fact]
        public void LaterRunsGoStraightHomeAndFollowTheAppsLinks()
        {
            using (var phone = new LauncherRun())
            {
                phone.Run(LauncherRun.PassFirstUse);
                string output = phone.Run("show\nopen musicclient:radiomixes\nuntil 60 [0] Guitar Anthems\nshow\nopen othersite:radiomixes\n" +
                    "until 60 page: Nokia.Media.MusicClient.Pages.MainPage\nshow");

                Assert.Contains("page: Nokia.Media.MusicClient.Pages.MainPage", LauncherRun.After(output, "show"));
                int radio = output.IndexOf("page: Nokia.Media.MusicClient.Pages.Radio.RadioMixes");
                Assert.True(radio > 0, output);
                Assert.Contains("Guitar Anthems", output.Substring(radio));
                // A link of another app's protocol just starts the app (the landing page routes home).
                Assert.Contains("page: Nokia.Media.MusicClient.Pages.MainPage", LauncherRun.LastShow(output));
            }
        }

        [Fact]
        public void AStartRedirectedToShowRadioMixesOpensMixRadio()
        {
            using (var phone = new LauncherRun())
            {
                phone.Run(LauncherRun.PassFirstUse);
                string output = phone.Run("until 60 [0] Guitar Anthems\nshow", "/Pages/LandingPage.xaml?" + DeeplinkRedirectKeys.RedirectToRadioMixes + "="
                    + DeeplinkRedirectNavigationModel.ShowRadioMixes);

                Assert.Contains("page: Nokia.Media.MusicClient.Pages.Radio.RadioMixes", LauncherRun.LastShow(output));
            }
        }

        [Fact]
        public void BackOnTheSignInPageLeavesAnAnonymousListenerWhoseMixRadioPlays()
        {
            using (var phone = new LauncherRun())
            {
                // Back cancels the sign-in (it once never ended and held the account's lock): the anonymous account
                // loads mix radio without asking again and plays a mix; home then stays home, and now playing opens the player.
                string output = phone.Run("tap ContinueButton\nuntil 60 UserNameTextBox\nback\nwait 3\ntap MixRadioButton\n" +
                    "until 30 [0] Guitar Anthems\ntap Guitar Anthems\nuntil 60 PlayStateText: \"Playing\"\nback\nwait 2\nback\nwait 3\nshow\n" +
                    "tap NowPlayingButton\nuntil 30 page: Nokia.Media.MusicClient.Pages.Player");

                Assert.DoesNotContain("timeout:", output);
                Assert.Contains("[audio] Playing: ", output);
                Assert.Contains("page: Nokia.Media.MusicClient.Pages.MainPage", LauncherRun.LastShow(output));
            }
        }

        [Fact]
        public void AnAnonymousListenerPlaysAnArtistMixTheyMade()
        {
            using (var phone = new LauncherRun())
            {
                // An artist mix asks for any working account: the anonymous one of a link start plays it.
                string output = phone.Run("tap ContinueButton\nuntil 60 PlayStateText: \"Playing\"\nopen /Pages/Radio/RadioCreate.xaml\nwait 2\n" +
                    "tap PickArtistsButton\nwait 2\ntype SearchBox lant\nwait 2\ntap The Paper Lanterns\nwait 2\ntap CreateMixButton\n" +
                    "until 60 TrackArtist: \"The Paper Lanterns\"\nshow",
                    "musicclient:play?HistoryPlaybackContainerType=DeepLinkRadioStation&Artists=Mira%20Sol");

                Assert.DoesNotContain("Network problem", output);
                Assert.Contains("TextBlock TrackArtist: \"The Paper Lanterns\"", LauncherRun.LastShow(output));
            }
        }
    }
}
