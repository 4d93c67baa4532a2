using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MusicService;
using Nokia.Media.MusicClient.DependencyInjection;
using Nokia.Media.MusicClient.Models.AppTile;
using Xunit;

namespace PhoneMusic.Tests
{
    /// <summary>
    /// The gig finder, push notifications and tiles, sharing, settings, the FM radio, diagnostics (debug menu,
    /// exceptions log, log upload), analytics and the feedback survey, the app update, from the launcher's commands on the stand-ins.
    /// </summary>
    public class GigsTilesAndSettingsJobsTests
    {
        [Fact]
        public void GigsAreFoundNearbyByVenueByArtistAndBySearch()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "tap GigsButton\nuntil 60 [2] Folk night\nshow\ntap Folk night\nuntil 60 LS1 1AA\nshow\ntap Ticket desk\ntap VenueGigsButton\nuntil 60 [1] Folk night\nshow\n" +
                    "back\ntap ArtistEventsButton\nuntil 60 [0] Folk night\nshow\nback\nback\ntap SearchButton\ntype SearchBox harbour\nenter SearchBox\n" +
                    "until 60 [0] Blue Harbour\nshow\ntype SearchBox zzzz\nenter SearchBox\nuntil 60 [1] harbour\nshow");

                string[] shows = Shows(output);
                Assert.Contains("[2] Folk night | The Corn Exchange", shows[0]);
                Assert.Contains("TextBlock Performers: \"Old Oak Ramblers, The Paper Lanterns\"", shows[1]);
                Assert.Contains("TextBlock Address: \"1 Market Street, Leeds, LS1 1AA\"", shows[1]);
                Assert.Matches(@"\[launched\] WebBrowserTask Uri=http://127\.0\.0\.1:\d+/tickets/e702", output);
                Assert.Contains("TextBlock VenueCity: \"Leeds\"", shows[2]);
                Assert.Contains("items: 2", shows[2]);
                Assert.DoesNotContain("Hafenhalle", shows[2]);
                Assert.Contains("TextBlock PageTitle: \"Old Oak Ramblers\"", shows[3]);
                Assert.Contains("[0] Folk night | The Corn Exchange", shows[3]);
                Assert.Contains("[0] Blue Harbour Quartet: Harbour Lights | Hafenhalle", shows[4]);
                // A search that matches nothing lists no gigs; both searches are kept as recent ones.
                Assert.Contains("ListBox SearchResultsList\n              items: 0", shows[5].Replace("\r", string.Empty));
                Assert.Contains("[0] zzzz", shows[5]);
                Assert.Contains("[1] harbour", shows[5]);
            }
        }

        [Fact]
        public void PushChannelAndPinnedGigsAndMixesMakeTheTiles()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "tap AccountButton\ntap FavouritesBtn\nuntil 60 live tile: Off\ntap LiveTileSwitch\nuntil 60 BackContent=New album\nshow\nback\nback\n" +
                    "tap GigsButton\nuntil 60 [2] Folk night\ntap Folk night\nmenu 1\nuntil 60 [tile] created\nback\nback\n" +
                    "tap MixRadioButton\nuntil 60 [0] Guitar Anthems\nhold Guitar Anthems\ntap pin to start\nuntil 60 [tile] created /Pages/LandingPage");

                Assert.Contains("ToggleSwitch LiveTileSwitch: \"news of my favourites on the live tile: On\"", LauncherRun.LastShow(output));
                // The service pushes the unread inbox count to the channel the app registered; the app's tile shows it.
                Assert.Contains("[push] tile notification on MusicTileChannel", output);
                Assert.Contains("Count=1 BackContent=New album", output);
                // Pinning a gig renders its tile image and pins a tile that opens the gig.
                Assert.Contains("[tile] created /Pages/GigFinder/GigFinderEventDrilldown.xaml?GigKey=e702", output);
                // A pinned mix's tile (its artwork rendered) starts the mix from the landing page.
                Assert.Contains("[tile] created /Pages/LandingPage.xaml?HistoryPlaybackContainerType=Mix&Mix=%7B%22id%22%3A%22m500%22", output);
                // The mix's tile is titled with the mix's name.
                Assert.Matches(@"\[tile\] created /Pages/LandingPage\.xaml\?\S*%22m500%22\S* Title=Guitar Anthems ", output);
            }
        }

        [Fact]
        public void APinnedMixsTilePlaysTheMixAfterARestart()
        {
            using (var phone = new LauncherRun())
            {
                string pinned = phone.Run(LauncherRun.PassFirstUse +
                    "tap MixRadioButton\nuntil 60 Sunday Morning\nhold Sunday Morning\ntap pin to start\nuntil 60 [tile] created /Pages/LandingPage");
                string tile = System.Text.RegularExpressions.Regex.Match(pinned, @"\[tile\] created (/Pages/LandingPage\S+)").Groups[1].Value;
                string output = phone.Run("until 60 PlayStateText: \"Playing\"\nshow", tile);

                Assert.DoesNotContain("Song not found", output);
                string player = LauncherRun.LastShow(output);
                Assert.Contains("Pivot PlayerPivot: \"Sunday Morning\"", player);
                Assert.Contains("TextBlock PlayStateText: \"Playing\"", player);
            }
        }

        [Fact]
        public void MixesAndGigsAreSharedByMessageAndLink()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "tap MixRadioButton\nuntil 60 [0] Guitar Anthems\ntap Guitar Anthems\nuntil 60 PlayStateText: \"Playing\"\ntap ShareButton\n" +
                    "tap SmsButton\nuntil 60 [launched] SmsComposeTask\ntap SocialButton\nuntil 60 [launched] ShareLinkTask\nback\nback\nback\n" +
                    "tap GigsButton\nuntil 60 [2] Folk night\ntap Folk night\nmenu 0\ntap SmsButton\nuntil 60 Folk night at The Corn Exchange\n" +
                    "tap SocialButton\nuntil 60 /venues/v600");

                Assert.Contains("[launched] SmsComposeTask To= Body=Listen to Guitar Anthems: http://127.0.0.1:", output);
                Assert.Matches(@"\[launched\] ShareLinkTask LinkUri=http://127\.0\.0\.1:\d+/share/\w+", output);
                Assert.Contains("Folk night at The Corn Exchange", output);
                Assert.Matches(@"\[launched\] ShareLinkTask LinkUri=http://127\.0\.0\.1:\d+/venues/v600", output);
            }
        }

        [Fact]
        public void SettingsPagesShowAndKeepTheirSettings()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "tap AccountButton\nshow\ntap AutoRefreshBtn\ntap RefreshOverWiFiSwitch\nshow\nback\ntap LicencesBtn\nshow\nback\n" +
                    "tap ScanPcHelpBtn\ntap ScannerLink\nback\ntap AboutBtn\nshow\nback\ntap LocationBtn\ntap LocationSwitch\nshow");
                string again = phone.Run("tap AccountButton\ntap AutoRefreshBtn\nshow\nback\ntap LocationBtn\nshow");

                string[] shows = Shows(output);
                Assert.Contains("Button AudioBtn: \"audio\"", shows[0]);
                Assert.Contains("TextBlock VersionText: \"1.0.0.0\"", shows[0]);
                // Auto-refresh over cellular is offered only while it is on over WiFi.
                Assert.Contains("ToggleSwitch RefreshOverWiFiSwitch: \"refresh offline mixes over WiFi: Off\"", shows[1]);
                Assert.DoesNotContain("RefreshOverCellularSwitch", shows[1]);
                Assert.Contains("[0] OPEN SOURCE SOFTWARE | Open source software", shows[2]);
                Assert.Contains("[launched] WebBrowserTask Uri=http://www.musicservice.example/US/en/scanner", output);
                Assert.Contains("TextBlock Version: \"Version 1.0.0.0\"", shows[3]);
                Assert.Contains("ToggleSwitch LocationSwitch: \"use my location: Off\"", shows[4]);
                string[] later = Shows(again);
                Assert.Contains("refresh offline mixes over WiFi: Off", later[0]);
                Assert.Contains("use my location: Off", later[1]);
            }
        }

        [Fact]
        public void PlayingAMixSwitchesOffThePhonesFmRadio()
        {
            using (var phone = new LauncherRun())
            {
                phone.Settings["WP_FMRADIO"] = "on";
                string output = phone.Run(LauncherRun.PassFirstUse + "tap MixRadioButton\nuntil 60 [0] Guitar Anthems\ntap Guitar Anthems\nuntil 60 [audio] Playing:");

                int off = output.IndexOf("[fmradio] power Off", StringComparison.Ordinal);
                Assert.True(off > 0, output);
                Assert.True(off < output.IndexOf("[audio] Playing:", StringComparison.Ordinal), output);
            }
        }

        [Fact]
        public void DiagnosticsAndTheExceptionsLogShowAndTheLogIsUploadedNextStart()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "tap AccountButton\ntap DiagnosticsBtn\nuntil 60 Position | 51.507\nshow\nopen /Pages/Missing.xaml\n" +
                    "open /Pages/Debugging/DebugMenuPage.xaml\ntap LogLink\ntap Toggle\npick ExceptionsList 0\nshow");
                phone.Settings["PHONEMUSIC_SERVICE_LOG"] = "1";
                // The upload starts with the app, often before the command loop (and `until`) begins: a second for it.
                phone.Run("wait 1");

                string diagnostics = LauncherRun.After(output, "show");
                Assert.Contains("[0] Version | True | Assembly | 1.0.0.0", diagnostics);
                Assert.Contains("Signed in | Yes", diagnostics);
                Assert.Contains("Location | True | Source | Live | Position | 51.507, -0.128", diagnostics);
                Assert.Contains("TextBlock Details: \"System.InvalidOperationException - Navigation to /Pages/Missing.xaml failed", LauncherRun.LastShow(output));
                Assert.Matches(@"\[music service\] POST /1\.x/logs/\S* -> 201", phone.ErrorOutput);
            }
        }

        [Fact]
        public void AGigSharedBringsTheFeedbackQuestionAndAnalyticsReachTheCollector()
        {
            using (var collector = new AnalyticsCollector.CollectorServer().Start())
            using (var phone = new LauncherRun())
            {
                phone.Settings["ANALYTICS_COLLECTOR_URL"] = collector.BaseUri.ToString();
                // The last "wait 1": the analytics batches go out in the background, unseen; the collector is checked after the run.
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "tap GigsButton\nuntil 60 [2] Folk night\ntap Folk night\nmenu 0\ntap SmsButton\nuntil 60 [launched] SmsComposeTask\n" +
                    "deactivate\nuntil 60 nokiafeedback://\nwait 1");

                Assert.Contains("[messagebox] Tell us what you think: Would you recommend this app to a friend? -> OK", output);
                Assert.Contains("[launcher] nokiafeedback://app/?projectId=phone-music&sourceId=phone&release=1.0.0.0", phone.ErrorOutput);
                Assert.True(collector.WaitForBatch(b => b.EventNames.Contains("Share"), TimeSpan.FromSeconds(5)), output);
                Assert.Contains(collector.Batches, b => b.EventNames.Contains("GigFinder"));
            }
        }

        [Fact]
        public void AnUpdateIsOfferedOnlyTwoDaysAfterFirstUseAndOpensTheStore()
        {
            using (var phone = new LauncherRun())
            {
                phone.Settings["PHONEMUSIC_SERVICE_LOG"] = "1";
                // "wait 1": time in which a fresh install must not ask for updates (nothing shows to wait for).
                string fresh = phone.Run(LauncherRun.PassFirstUse + "wait 1\nshow");
                string freshLog = phone.ErrorOutput;
                phone.Settings["PHONEMUSIC_INSTALLED_DAYS_AGO"] = "3";
                string later = phone.Run("until 60 update available\nshow\ntap UpdateButton");

                Assert.DoesNotContain("/versions/", freshLog);
                Assert.DoesNotContain("UpdateButton", LauncherRun.LastShow(fresh));
                Assert.Contains("/clients/local/versions/?token=local&lang=en&version=1.0.0.0", phone.ErrorOutput);
                Assert.Contains("Button UpdateButton: \"update available\"", LauncherRun.LastShow(later));
                Assert.Contains("[launched] MarketplaceDetailTask ContentIdentifier={00000000-0000-0000-0000-000000000025} ContentType=Applications", later);
            }
        }

        [Fact]
        public void TheHistoryTileGetsTheCoversThatAreStillToBeDownloaded()
        {
            using (var service = new MusicServiceHost())
            {
                service.Start();
                // Two recently played covers that are not in the image cache yet: each comes when its download ends.
                var covers = new[] { service.BaseAddress + "images/p200/200x200.png", service.BaseAddress + "images/p205/200x200.png" };
                var tile = new AppTileModel { ImageCachePipeline = Kernel_ImageCachePipeline.Get(), Serialiser = Kernel_Serialiser.Get() };
                var streams = (List<MemoryStream>)typeof(AppTileModel).GetMethod("CreateImageStreamsList", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(tile, new object[] { covers });

                Assert.Equal(2, streams.Count);
            }
        }

        /// <summary>The outputs of the run's "show" commands, in order.</summary>
        private static string[] Shows(string output)
        {
            return output.Split(new[] { "> show" }, StringSplitOptions.None).Skip(1)
                .Select(part => { int next = part.IndexOf("\n> ", StringComparison.Ordinal); return next < 0 ? part : part.Substring(0, next); })
                .ToArray();
        }
    }
}
