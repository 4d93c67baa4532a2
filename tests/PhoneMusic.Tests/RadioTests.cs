using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.AudioAgent.Core.Player;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.InitiatePlayback;
using Nokia.Media.MusicClient.Models.Radio.DataChargesWarning;
using Nokia.Media.MusicClient.Models.Radio.Player;
using Nokia.Music.Types;
using Tests.Shared;
using Xunit;

namespace PhoneMusic.Tests
{
    /// <summary>Mix groups, playing a mix through the audio agent, the taste profile and Play Me.</summary>
    public class RadioTests
    {
        [Fact]
        public void MixGroupsListTheServicesMixesAndAGroupDrillsIn()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse + "tap MixRadioButton\nuntil 60 [1] Late Night Jazz\nshow\ntap Genres\nuntil 60 GroupName: \"Genres\"\nuntil 60 Electro Pop\nshow");

                string mixes = LauncherRun.After(output, "show");
                Assert.Contains("Guitar Anthems", mixes);
                Assert.Contains("Late Night Jazz", mixes);
                string group = LauncherRun.LastShow(output);
                Assert.Contains("RadioDrilldown.xaml?categoryId=g400&categoryName=Genres", group);
                Assert.Contains("TextBlock GroupName: \"Genres\"", group);
                Assert.Contains("Electro Pop", group);
            }
        }

        [Fact]
        public void AMixPlaysThroughTheAgentPausesSkipsToItsLimitAndIsRemembered()
        {
            using (var phone = new LauncherRun())
            {
                phone.Run(LauncherRun.PassFirstUse);
                string output = phone.Run(
                    "tap MixRadioButton\nuntil 60 [0] Guitar Anthems\ntap Guitar Anthems\nuntil 60 PlayStateText: \"Playing\"\nuntil 60 TrackTitle: \"Dusk Road\"\nshow\n" +
                    "tap PauseButton\nuntil 60 PlayStateText: \"Paused\"\nshow\ntap PlayButton\nuntil 60 PlayStateText: \"Playing\"\n" +
                    "tap SkipForwardButton\nuntil 60 now playing Paper Heart\ntap SkipForwardButton\nuntil 60 now playing Last Light\n" +
                    "tap SkipForwardButton\nuntil 60 now playing Static\ntap SkipForwardButton\nuntil 60 now playing Canal Street Lights\n" +
                    "tap SkipForwardButton\nuntil 60 now playing Paper Heart (Single Edit)\ntap SkipForwardButton\nuntil 60 now playing The Ferryman\n" +
                    "tap SkipForwardButton\nuntil 60 Skip limit reached\nback\nback\ntap HistoryButton\nuntil 60 Paper Heart | The Paper Lanterns | Guitar Anthems\nshow\n" +
                    "back\ntap NowPlayingButton\ntap ThumbsUpButton\nuntil 60 TrackPopularity: \"Like\"\nshow");

                string playing = LauncherRun.After(output, "show");
                Assert.Contains("[audio] agent Nokia.Media.AudioAgent.AudioPlayer loaded", output);
                Assert.Contains("TextBlock TrackTitle: \"Dusk Road\"", playing);
                Assert.Contains("TextBlock PlayStateText: \"Playing\"", playing);
                Assert.Contains("[audio] Paused: The Paper Lanterns - Dusk Road", output);
                Assert.Contains("TextBlock TrackPopularity: \"Like\"", output);
                // The free tier's six skips an hour (the service's store configuration): the seventh is refused.
                Assert.Equal(6, Regex.Matches(output, @"\[audio\] user action SkipNext").Count);
                Assert.Contains("[messagebox] Skip limit reached", output);
                int historyAt = output.IndexOf("page: Nokia.Media.MusicClient.Pages.PlayerHistory.PlayerHistory");
                Assert.True(historyAt > 0, output);
                string history = output.Substring(historyAt);
                Assert.Contains("Dusk Road | The Paper Lanterns | Guitar Anthems", history);
                Assert.Contains("Paper Heart | The Paper Lanterns | Guitar Anthems", history);
            }
        }

        [Fact]
        public void ATrackWithoutTagDataIsNoRadioTrack()
        {
            Assert.False(new NokiaAudioTrack { Source = new Uri("http://127.0.0.1/track.mp3") }.IsRadioTrack());
        }

        [Fact]
        public void PlayMeWithoutATasteProfileAsksForArtistsThenPlaysTheirMix()
        {
            using (var phone = new LauncherRun())
            {
                phone.Run(LauncherRun.PassFirstUse);
                string output = phone.Run(
                    "tap PlayMeButton\nuntil 60 AddArtistButton\nshow\ntap AddArtistButton\ntype SearchBox lantern\nenter SearchBox\nuntil 60 [0] The Paper Lanterns\n" +
                    "pick ResultsList 0\nuntil 60 FirstArtistName: \"The Paper Lanterns\"\ntap PlayButton\nuntil 60 TrackArtist: \"The Paper Lanterns\"\nshow");

                Assert.Contains("page: Nokia.Media.MusicClient.Pages.FTU.SelectArtistsFTU", LauncherRun.After(output, "show"));
                string player = LauncherRun.LastShow(output);
                Assert.Contains("Pivot PlayerPivot: \"play me\"", player);
                Assert.Contains("TextBlock TrackArtist: \"The Paper Lanterns\"", player);
            }
        }

        // Play Me online when the session cannot be made valid: the start goes on to build the station, it does not wait forever.
        [Fact]
        public void APlayMeStartWhoseSessionIsNotValidGoesOnToItsStation()
        {
            bool built = false;
            Func<string, object[], object> none = (name, args) => null;
            Func<Type, Func<string, object[], object>, object> fake = (type, answer) =>
                typeof(InterfaceFake<>).MakeGenericType(type).GetMethod("With").Invoke(null, new object[] { answer });
            var known = new Dictionary<Type, object>
            {
                [typeof(IPlayerEventsManager)] = fake(typeof(IPlayerEventsManager),
                    (name, args) => fake(typeof(IPlayerEventsManager).GetProperty(name.Substring(4)).PropertyType, none)),
                [typeof(ISignInManager)] = InterfaceFake<ISignInManager>.With((name, args) =>
                {
                    if (name == "EnsureValidAuthenticatedSession")
                    {
                        ((Action)args[1])?.Invoke();
                    }

                    return null;
                }),
                [typeof(IPlaylistProviderFactory)] = InterfaceFake<IPlaylistProviderFactory>.With((name, args) => { built = true; return null; }),
            };
            var constructor = typeof(PlayerModel).GetConstructors().Single();
            var player = (PlayerModel)constructor.Invoke(constructor.GetParameters()
                .Select(p => known.TryGetValue(p.ParameterType, out object given) ? given : fake(p.ParameterType, none)).ToArray());
            player.RadioDataCharges = InterfaceFake<IRadioDataChargesWarningModel>.With(none);

            Task start = player.PlayRadioStation(new Mix { Name = "play me" }, HistorySettings.RecordAccurately);
            Task.WhenAny(start, Task.Delay(10000)).Wait();
            Assert.True(built);
        }

        [Fact]
        public void AnArtistTappedOnTheSelectorMakesTheTasteProfileThatPlayMeThenPlaysFrom()
        {
            using (var phone = new LauncherRun())
            {
                phone.Run(LauncherRun.PassFirstUse);
                phone.Settings["PHONEMUSIC_SERVICE_LOG"] = "1";
                // The artist typed in full: its suggestion is tapped (a search), then its result (the search box holds the
                // same text).
                string output = phone.Run(
                    "tap PlayMeButton\nuntil 60 AddArtistButton\ntap AddArtistButton\ntype SearchBox Neon Tidal\nuntil 60 [0] Neon Tidal\n" +
                    "tap Neon Tidal\nuntil 60 ResultsList\ntap Neon Tidal\nuntil 60 FirstArtistName: \"Neon Tidal\"\ntap PlayButton\n" +
                    "until 60 TrackArtist: \"Neon Tidal\"\nopen /Pages/Main/MainPage.xaml\nuntil 60 PlayMeButton\ntap PlayMeButton\n" +
                    "until 60 [hub] now playing\nuntil 60 PlayStateText: \"Playing\"\nshow");

                Assert.Matches(@"\[music service\] POST /1\.x/users/\S+/relationships/allow/\S+ -> 201", phone.ErrorOutput);
                // With the taste profile made, Play Me plays at once (no artist picker) from the liked artist.
                string second = output.Substring(output.IndexOf("> open /Pages/Main/MainPage.xaml"));
                Assert.DoesNotContain("SelectArtistsFTU", second);
                string player = LauncherRun.LastShow(output);
                Assert.Contains("Pivot PlayerPivot: \"play me\"", player);
                Assert.Contains("TextBlock TrackArtist: \"Neon Tidal\"", player);
            }
        }
    }
}
