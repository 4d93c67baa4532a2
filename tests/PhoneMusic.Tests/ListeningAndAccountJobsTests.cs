using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MusicService;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.CommonFeatures;
using Nokia.Media.MusicClient.Models.InitiatePlayback;
using Nokia.Media.MusicClient.Models.Radio.Artist;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.UserOperations;
using Tests.Shared;
using Xunit;

namespace PhoneMusic.Tests
{
    /// <summary>
    /// The mini player, artist radio, offline mixes, artist pages, the download manager, the account and terms,
    /// premium and vouchers, favourites and the inbox, lyrics, from the launcher's commands on
    /// the stand-ins.
    /// </summary>
    public class ListeningAndAccountJobsTests
    {
        [Fact]
        public void MiniPlayerOnHomeFollowsThePlayingMix()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "tap MixRadioButton\nuntil 60 [0] Guitar Anthems\ntap Guitar Anthems\nuntil 60 [audio] Playing:\nback\nback\nuntil 60 TrackName: \"Dusk Road\"\nshow\n" +
                    "task AudioPlayer.SkipNext\nuntil 60 TrackName: \"Paper Heart\"\nshow");

                string home = LauncherRun.After(output, "show");
                Assert.Contains("TextBlock StationName: \"Guitar Anthems\"", home);
                Assert.Contains("TextBlock TrackName: \"Dusk Road\"", home);
                Assert.Contains("TextBlock ArtistName: \"The Paper Lanterns\"", home);
                // The phone's next button while home is shown: the mini player shows the next track.
                Assert.Contains("TextBlock TrackName: \"Paper Heart\"", LauncherRun.LastShow(output));
            }
        }

        [Fact]
        public void ArtistRadioIsMadeFromSearchedArtists()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "tap CreateRadioButton\ntap PickArtistsButton\ntype SearchBox zzqx\nuntil 60 artist not available\nshow\n" +
                    "type SearchBox lant\nuntil 60 [0] The Paper Lanterns\ntap The Paper Lanterns\ntap AddArtistButton\ntype SearchBox mira\nuntil 60 [0] Mira Sol\n" +
                    "tap Mira Sol\nuntil 60 [1] Mira Sol\nshow\ntap CreateMixButton\nuntil 60 PlayStateText: \"Playing\"\nshow");

                Assert.Contains("TextBlock NotAvailableText: \"artist not available\"", LauncherRun.After(output, "show"));
                int creation = output.IndexOf("page: Nokia.Media.MusicClient.Pages.Radio.ArtistRadioCreation");
                Assert.True(creation > 0, output);
                Assert.Contains("[0] The Paper Lanterns\n          [1] Mira Sol", output.Substring(creation).Replace("\r", string.Empty));
                string player = LauncherRun.LastShow(output);
                Assert.Contains("Pivot PlayerPivot: \"The Paper Lanterns and Mira Sol\"", player);
                Assert.Contains("TextBlock PlayStateText: \"Playing\"", player);
            }
        }

        // The account is ready but the mix does not start (the player model says so): the artist mix reports a failed
        // play (the creation page's network message, the chosen artists kept), not a started one.
        [Fact]
        public void AnArtistMixThatDoesNotStartReportsAFailedPlay()
        {
            var account = InterfaceFake<IAccount>.With((name, args) => Task.FromResult(new AuthResult(AuthStatus.Ok)));
            var operation = InterfaceFake<IUserOperation>.With((name, args) =>
                name == "get_AccountStateRequirement" ? (object)AccountStateRequirement.Connected : Task.CompletedTask);
            var seeds = new ArtistRadioSeedModel
            {
                FeatureInjection = InterfaceFake<IFeatureInjection>.With((name, args) => account),
                NmuUserOperationFactory = InterfaceFake<INmuUserOperationFactory>.With((name, args) => operation),
                InitiatePlaybackModel = InterfaceFake<IInitiatePlaybackModel>.With((name, args) => Task.FromResult(false)),
            };
            seeds.Add("Mira Sol");

            string reported = string.Empty;
            seeds.Play(() => reported += "playing", () => reported += "failed").Wait();
            Assert.Equal("failed", reported);
        }

        [Fact]
        public void MixesKeptOfflineAreRefreshedAndPlayAfterARestart()
        {
            using (var phone = new LauncherRun())
            {
                string saved = phone.Run(LauncherRun.PassFirstUse +
                    "tap MixRadioButton\nuntil 60 [4] Farewell Mix\nhold Guitar Anthems\ntap save offline\nuntil 60 Guitar Anthems | F\nshow\nback\n" +
                    "hold Farewell Mix\ntap save offline\nuntil 60 Farewell Mix | Finished\nshow");

                // Guitar Anthems' seed artists have eight tracks: its offline session is filled up to the ten it needs.
                Assert.Contains("Guitar Anthems | Finished", LauncherRun.After(saved, "show"));
                string offline = LauncherRun.LastShow(saved);
                Assert.Contains("Farewell Mix | Finished", offline);
                Assert.Contains("[1] Guitar Anthems", offline);

                // The refresh queues its downloads after a service call, which may end after the tap has settled.
                string output = phone.Run("tap OfflineRadioButton\nhold Farewell Mix\ntap refresh\nuntil 60 [transfer] queued\nuntil 60 Farewell Mix | Finished\nshow\n" +
                    "tap Farewell Mix\nuntil 60 PlayStateText: \"Playing\"\nshow");

                Assert.True(LauncherRun.After(output, "until 60 [transfer] queued").Contains("ok"), output);
                Assert.Contains("Farewell Mix | Finished", LauncherRun.After(output, "show"));
                string player = LauncherRun.LastShow(output);
                Assert.Contains("Pivot PlayerPivot: \"Farewell Mix\"", player);
                Assert.Contains("TextBlock PlayStateText: \"Playing\"", player);
            }
        }

        [Fact]
        public void ASavedMixPlaysFromThePhoneAlsoAfterARestart()
        {
            using (var phone = new LauncherRun())
            {
                // Late Night Jazz's seed artist has two tracks: the mix is kept with tracks of other artists after them.
                string saved = phone.Run(LauncherRun.PassFirstUse +
                    "tap MixRadioButton\nuntil 60 [4] Farewell Mix\nhold Late Night Jazz\ntap save offline\nuntil 60 Late Night Jazz | Finished\n" +
                    "open /Pages/Main/MainPage.xaml\nuntil 60 OfflineRadioButton\ntap OfflineRadioButton\nuntil 60 Late Night Jazz\ntap Late Night Jazz\n" +
                    "until 60 PlayStateText: \"Playing\"\nuntil 60 TrackTitle: \"Fog Horn Blues\"\nshow");

                string player = LauncherRun.LastShow(saved);
                Assert.Contains("Pivot PlayerPivot: \"Late Night Jazz\"", player);
                Assert.Contains("TextBlock TrackTitle: \"Fog Horn Blues\"", player);
                Assert.Contains("TextBlock PlayStateText: \"Playing\"", player);

                // After a restart the saved mix plays from the phone, past its seed artist's tracks: nothing is asked of
                // the service for it.
                phone.Settings["PHONEMUSIC_SERVICE_LOG"] = "1";
                string output = phone.Run("tap OfflineRadioButton\nuntil 60 Late Night Jazz\ntap Late Night Jazz\nuntil 60 PlayStateText: \"Playing\"\n" +
                    "tap SkipForwardButton\nuntil 60 now playing Elbe Walk\ntap SkipForwardButton\nuntil 60 now playing Dusk Road\nuntil 60 TrackTitle: \"Dusk Road\"\nshow");

                Assert.DoesNotContain("[unhandled]", output + phone.ErrorOutput);
                Assert.DoesNotContain("expired", output);
                Assert.DoesNotContain("/streams/", phone.ErrorOutput);
                Assert.DoesNotContain("/radio/stations/", phone.ErrorOutput);
                player = LauncherRun.LastShow(output);
                Assert.Contains("Pivot PlayerPivot: \"Late Night Jazz\"", player);
                Assert.Contains("TextBlock TrackTitle: \"Dusk Road\"", player);
                Assert.Contains("TextBlock PlayStateText: \"Playing\"", player);
            }
        }

        [Fact]
        public void ArtistBiographyGalleryAndTweets()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "type SearchBox lantern\nenter SearchBox\nuntil 60 [1] The Paper Lanterns\ntap The Paper Lanterns\nuntil 60 [0] Old Oak Ramblers\n" +
                    "tap BiographyButton\nuntil 60 north of England\nshow\nback\n" +
                    "tap GalleryButton\ntap /images/a100/panorama2.png\nshow\nmenu 0\nback\nback\n" +
                    "tap TweetsButton\nuntil 60 [0] New single\nshow\ntap New single Paper Heart out now");

                Assert.Contains("TextBlock BiographyText: \"A four-piece guitar band from the north of England.\"", LauncherRun.After(output, "show"));
                int gallery = output.IndexOf("page: Nokia.Media.MusicClient.Pages.Store.ArtistImageGalleryFull");
                Assert.True(gallery > 0, output);
                Assert.Contains("items: 3, selected 1", output.Substring(gallery));
                Assert.Contains("[messagebox] Saved", output);
                string tweets = LauncherRun.LastShow(output);
                Assert.Contains("[0] New single Paper Heart out now | paperlanterns", tweets);
                Assert.Contains("[launched] WebBrowserTask Uri=http://www.twitter.com/paperlanterns", tweets);
            }
        }

        [Fact]
        public void FavouriteArtistsAndTheInbox()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "type SearchBox lantern\nenter SearchBox\nuntil 60 [1] The Paper Lanterns\ntap The Paper Lanterns\nuntil 60 [0] Old Oak Ramblers\n" +
                    "tap FavouriteToggle\nuntil 60 NotNowButton\ntap NotNowButton\nuntil 60 FavouriteToggle: \"UserFavourite\"\nshow\n" +
                    "back\nback\ntap InboxButton\nuntil 60 [0] New album\nshow\n" +
                    "pick InboxPivot 1\nhold The Paper Lanterns\ntap remove\nuntil 60 items: 0\nshow\nback\nuntil 60 UnreadMessages: \"0\"\nshow");

                Assert.Contains("Button FavouriteToggle: \"UserFavourite\"", LauncherRun.After(output, "show"));
                int inbox = output.IndexOf("page: Nokia.Media.MusicClient.Pages.NotificationInbox.Inbox");
                Assert.True(inbox > 0, output);
                string first = output.Substring(inbox);
                Assert.Contains("[0] New album", first);
                Assert.Contains("The Paper Lanterns", first.Substring(first.IndexOf("FavouriteGroupsList")));
                int removed = output.LastIndexOf("FavouriteGroupsList");
                Assert.Contains("FavouriteGroupsList\n              items: 0", output.Substring(removed - 10).Replace("\r", string.Empty));
                // The inbox's message was read: the home menu's unread count went from 1 to 0.
                Assert.Contains("TextBlock UnreadMessages: \"0\"", LauncherRun.LastShow(output));
            }
        }

        [Fact]
        public void SignedInAccountShowsInSettingsAndTheTermsOpen()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse + "tap AccountButton\nuntil 60 SubscriptionText: \"Basic\"\nshow\ntap AboutBtn\ntap ServiceTermsButton");

                // The account signed in at first use is a full account on the free tier.
                Assert.Contains("TextBlock SubscriptionText: \"Basic\"", LauncherRun.After(output, "show"));
                Assert.Contains("[launched] WebBrowserTask Uri=http://www.vendor.example/mmo-serviceterms", output);
            }

            using (var phone = new LauncherRun())
            {
                // An account that has not accepted the updated terms is asked to before it is signed in.
                string output = phone.Run("tap ContinueButton\nuntil 60 UserNameTextBox\ntype UserNameTextBox newterms\ntype PasswordMaskedBox Passw0rd!\n" +
                    "tap SignInButton\nuntil 60 button \"Accept\"\nuntil 60 Please accept the updated\nshow\nmenu 0\nuntil 60 page: Nokia.Media.MusicClient.Pages.MainPage\nshow");

                string terms = LauncherRun.After(output, "show");
                Assert.Contains("0: button \"Accept\"", terms);
                // The page's texts: its header and the sentence the code puts together around the two links.
                Assert.Matches("TextBlock TermsUpdateHeader: \"[^\"]+\"", terms);
                Assert.Contains("RichTextBox RichText: \"Please accept the updated terms of service and privacy policy.\"", terms);
                Assert.Contains("page: Nokia.Media.MusicClient.Pages.MainPage", LauncherRun.LastShow(output));
            }
        }

        [Fact]
        public void PremiumCannotBeSetUpUnpaidAndAVoucherIsCheckedByTheService()
        {
            using (var phone = new LauncherRun())
            {
                phone.Settings["PHONEMUSIC_SERVICE_LOG"] = "1";
                // The service refuses (402) the subscription and the free trial; the app tells each refusal.
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "open /Pages/Premium/Premium.xaml\nuntil 60 PriceText: \"4.99\"\ntap SubscribeButton\nuntil 60 [messagebox] Payment failed\nshow\n" +
                    "tap TryButton\nuntil 60 [messagebox] Trial not available\n" +
                    "open /Pages/Settings/RedeemVoucher.xaml\ntype VoucherCodeBox ABCD1234\nmenu 0\nuntil 60 not valid\nshow");

                string premium = LauncherRun.After(output, "show");
                Assert.Contains("page: Nokia.Media.MusicClient.Pages.Premium.Premium", premium);
                Assert.Contains("TextBlock PriceText: \"4.99\"", premium);
                Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(phone.ErrorOutput, @"\[music service\] POST /1\.x/us/users/\S+/subscriptions/\S* -> 402").Count);
                Assert.Contains("[messagebox] Payment failed: We could not take your subscription payment.", output);
                Assert.Contains("[messagebox] Trial not available: The free trial is not available for your account.", output);
                Assert.DoesNotContain("BusyText", premium);
                Assert.DoesNotContain("SubscribedText", premium);
                Assert.Contains("TextBlock VoucherErrorText: \"This voucher code is not valid.\"", LauncherRun.LastShow(output));
            }
        }

        [Fact]
        public void AnUnpaidPurchaseStaysInTheDownloadManagerUntilRemoved()
        {
            using (var phone = new LauncherRun())
            {
                // A card is stored (storing charges nothing), the payment service refuses the payment itself.
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "tap StoreButton\nuntil 60 ] Lanterns at Dusk\ntap Lanterns at Dusk\nuntil 60 Dusk Road | Buy\ntap Buy £0.99\nuntil 60 CardNumberTextBox\n" +
                    "type CardNumberTextBox 4111111111111111\ntype CardHolderNameTextBox Test User\ntype ExpiryTextBox 1229\n" +
                    "type CscTextBox 123\ntype NicknameTextBox Mycard\ntype USZipCodeTxtBox 94107\ntype USStreetTextBox 1 Main St\n" +
                    "type USCityTextBox Springfield\ntype USStateTextBox CA\ntap SaveButton\nuntil 60 Mycard | ****\nshow\n" +
                    "tap PayButton\nuntil 60 CSCTextBox\ntype CSCTextBox 123\nmenu 0\nuntil 60 payment not completed\nshow\nmenu 0\nuntil 60 Dusk Road | Payment failed\n" +
                    "back\nback\ntap DownloadsButton\nuntil 60 Payment failed | remove\nshow\ntap remove\nuntil 60 items: 0\nshow");

                // The checkout names the track with the price the service gives for it.
                Assert.Contains("TextBlock ProductText: \"Dusk Road - £0.99\"", LauncherRun.After(output, "show"));
                Assert.Contains("TextBlock ErrorTitleText: \"payment not completed\"", LauncherRun.After(output.Substring(output.IndexOf("> until 60 payment not completed")), "show"));
                int downloads = output.IndexOf("page: Nokia.Media.MusicClient.Pages.DownloadManager.DownloadManager");
                Assert.True(downloads > 0, output);
                Assert.Contains("[0] Dusk Road | The Paper Lanterns | Payment failed | remove", output.Substring(downloads));
                Assert.Contains("ListBox DownloadsList\n          items: 0", LauncherRun.LastShow(output).Replace("\r", string.Empty));
            }
        }

        [Fact]
        public void LyricsOfThePlayingTrackFollowItsPosition()
        {
            using (var phone = new LauncherRun())
            {
                // An artist mix from a link (the artist radio's deep link) starts with "Midnight Sun", which has lyrics.
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "open musicclient:play?HistoryPlaybackContainerType=DeepLinkRadioStation&Artists=Mira%20Sol\nuntil 60 TrackTitle: \"Midnight Sun\"\n" +
                    "tap ActualLyricsButton\nuntil 60 CurrentLine: \"\nshow");

                string player = LauncherRun.LastShow(output);
                Assert.Contains("TextBlock TrackTitle: \"Midnight Sun\"", player);
                Assert.Contains("TextBlock CurrentLine: \"", player);
                Assert.Contains("The sun does not set tonight", player);
                Assert.Contains("we walk the shore till morning", player);
            }
        }

        [Fact]
        public void ALikeAndAStoredStopReachTheUserHistoryOfTheSignedInListenerAsTheyAre()
        {
            string data = Path.Combine(Path.GetTempPath(), "phonemusic-history-" + Guid.NewGuid().ToString("N"));
            using (var service = new MusicServiceHost())
            using (var phone = new LauncherRun())
            {
                service.Start();
                // The shipped account (tester) is this service's user for the app's sign-in tokens.
                service.Users.ExternalTokenAccount = token => "5a1d0c3e-7f4b-4e21-9c8a-1b2c3d4e5f60";
                phone.Settings["MUSIC_API_BASE_URL"] = service.BaseAddress;
                phone.Settings["XDG_DATA_HOME"] = data;
                phone.Run(LauncherRun.PassFirstUse);
                // A history row as the agent's database keeps it (Action 3: the play-stopped action), sent at the next play.
                string database = Directory.GetFiles(data, "audioagentdatacontext.sdf", SearchOption.AllDirectories).Single();
                using (var connection = new SQLite.SQLiteConnection(database))
                {
                    connection.Execute("INSERT INTO UserHistoryData (Action, DateTime, Target, ProdId) VALUES (3, ?, 'StreamingTrack', 't999')", DateTime.UtcNow.ToString("o"));
                }

                phone.Run("until 60 MixRadioButton\ntap MixRadioButton\nuntil 60 [0] Guitar Anthems\ntap Guitar Anthems\n" +
                    "until 60 PlayStateText: \"Playing\"\ntap ThumbsUpButton\nwait 3");

                var history = service.Users.Snapshot().SelectMany(u => u.History).ToList();
                string Action(string product) => string.Join(" ", history.Where(e => (string)e.SelectToken("product.id") == product).Select(e => (string)e["action"]));
                Assert.Equal("stop", Action("t999"));
                Assert.Contains("like", Action("t300").Split(' '));
            }

            Directory.Delete(data, true);
        }
    }
}
