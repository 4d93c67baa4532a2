using Nokia.Media.AudioAgent.Core;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.UserHistory.Schema;
using Xunit;

namespace PhoneMusic.Tests
{
    /// <summary>
    /// The names that the parts give to playback starts, errors and analytics reach the branch, case or
    /// report that they mean (hub history entries, back after a created mix, the offline page's network messages,
    /// the analytics names).
    /// </summary>
    public class PlaybackNamesTests
    {
        // A mix's hub history entry as the audio agent writes it (RadioType: the catalogue mix's kind).
        private static string Entry(string name, string id, bool offline)
        {
            return "open /Pages/LandingPage.xaml?HistoryPlaybackContainerType=RadioStation&HistoryPlaybackItemName=" +
                name.Replace(" ", "%20") + "&HistoryPlaybackRadioStationId=" + id + "&RadioType=2&IsOffline=" + offline + "\n";
        }

        [Fact]
        public void HubHistoryEntriesPlayTheirMixOnlineAndSavedAndLeaveThePlayingOneOn()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "tap MixRadioButton\nuntil 60 [4] Farewell Mix\nhold Late Night Jazz\ntap save offline\nuntil 60 Late Night Jazz | Finished\n" +
                    "open /Pages/Main/MainPage.xaml\nuntil 60 MixRadioButton\ntap MixRadioButton\nuntil 60 [4] Farewell Mix\ntap Electro Pop\n" +
                    "until 60 PlayerPivot: \"Electro Pop\"\nuntil 60 PlayStateText: \"Playing\"\n" + Entry("Guitar Anthems", "m500", false) +
                    "until 60 PlayerPivot: \"Guitar Anthems\"\nuntil 60 TrackTitle: \"Dusk Road\"\nshow\ntap SkipForwardButton\nuntil 60 TrackTitle: \"Paper Heart\"\n" +
                    Entry("Guitar Anthems", "m500", false) + "wait 3\nshow");

                string other = LauncherRun.After(output, "show");
                Assert.Contains("TextBlock PlayStateText: \"Playing\"", other);
                // The entry for the mix that plays shows it playing on (its second track), not started again.
                string same = LauncherRun.LastShow(output);
                Assert.Contains("page: Nokia.Media.MusicClient.Pages.Player", same);
                Assert.Contains("Pivot PlayerPivot: \"Guitar Anthems\"", same);
                Assert.Contains("TextBlock TrackTitle: \"Paper Heart\"", same);
                Assert.Contains("TextBlock PlayStateText: \"Playing\"", same);

                // After a restart, the saved mix's entry plays it from the phone: nothing is asked of the service for it.
                phone.Settings["PHONEMUSIC_SERVICE_LOG"] = "1";
                string saved = LauncherRun.LastShow(phone.Run("until 60 page: Nokia.Media.MusicClient.Pages.MainPage\n" +
                    Entry("Late Night Jazz", "m501", true) + "until 60 PlayerPivot: \"Late Night Jazz\"\nuntil 60 TrackTitle: \"Fog Horn Blues\"\nshow"));
                Assert.Contains("TextBlock PlayStateText: \"Playing\"", saved);
                Assert.DoesNotContain("/radio/stations/", phone.ErrorOutput);
                Assert.DoesNotContain("/streams/", phone.ErrorOutput);
            }
        }

        [Fact]
        public void BackFromThePlayerAfterACreatedMixGoesToCreateAMix()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "tap CreateRadioButton\nuntil 60 PickArtistsButton\ntap PickArtistsButton\ntype SearchBox tidal\nuntil 60 Neon Tidal\ntap Neon Tidal\n" +
                    "until 60 AddArtistButton\ntap AddArtistButton\ntype SearchBox oak\nuntil 60 Old Oak Ramblers\ntap Old Oak Ramblers\nuntil 60 CreateMixButton\n" +
                    "tap CreateMixButton\nuntil 60 PlayStateText: \"Playing\"\nshow\nback\nwait 2\nshow");

                Assert.Contains("Pivot PlayerPivot: \"Neon Tidal and Old Oak Ramblers\"", LauncherRun.After(output, "show"));
                Assert.Contains("page: Nokia.Media.MusicClient.Pages.Radio.RadioCreate ", LauncherRun.LastShow(output));
            }
        }

        [Fact]
        public void OfflineMixErrorsOfTheNetworkAreTheOfflinePagesNetworkCases()
        {
            // The offline model's errors for a lost network (no network: NoConnection, and the error handler's first
            // action) and for a limited one (its second) are the offline page's no-network and limited-network cases.
            Assert.Equal(RadioError.DeviceOffline, RadioError.NoConnection);
            Assert.Equal(RadioError.DeviceOffline, RadioError.OfflineStationTracksUnavailable);
            Assert.Equal(RadioError.NetworkUnavailable, RadioError.Connection);
        }

        [Fact]
        public void AnalyticsNamesReportAsTheMemberTheyMean()
        {
            // Reported by name: the phone's repeat/shuffle control, pages and sub-pages that added names once shadowed,
            // and the tablet's offline-mix plays.
            Assert.Equal("Playbackmode", NavigationControl.Playbackmode.ToString());
            Assert.Equal("Artistmain", NavigationPage.Artistmain.ToString());
            Assert.Equal("Serviceerror", NavigationSubPage.Serviceerror.ToString());
            Assert.Contains(RadioPlaySource.Offline.ToString(), new[] { "Offline", "OfflineMixes" });
            Assert.Contains(RadioPlaySource.CeeUri.ToString(), new[] { "CeeUri", "ProtocolMix" });
        }
    }
}
