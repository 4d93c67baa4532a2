using System;
using Nokia.Media.MusicClient.Models.Library;
using Nokia.Media.MusicClient.Models.Navigation;
using Nokia.Media.MusicClient.ViewModels.MyMusic;
using Nokia.Utilities.Phone.Navigation;
using Tests.Shared;
using Xunit;

namespace PhoneMusic.Tests
{
    /// <summary>The phone's own collection (the media library stand-in) by artist, album, song, genre and playlist.</summary>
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
                // The phone's own songs play without the mixes' skip limit.
                Assert.DoesNotContain("skip limit reached", LauncherRun.LastShow(output));
            }
        }

        [Fact]
        public void AnArtistAnAlbumAndAPlaylistOpenWithTheirSongsAndASongOfThePlaylistPlays()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse + "tap MyMusicButton\nuntil 60 [0] Evening Mix\n" +
                    "tap Mira Solstice\nuntil 60 [1] Slow Rain\nshow\nback\nuntil 60 Low Tide\ntap Low Tide\nuntil 60 [2] Undertow\nshow\nback\n" +
                    "until 60 Evening Mix\ntap Evening Mix\nuntil 60 [2] Crosswalk\nshow\ntap Midnight Tram\nuntil 60 TrackTitle: \"Midnight Tram\"\nshow\n" +
                    "back\nback\nuntil 60 [0] Cobalt Avenue\ntap Cobalt Avenue\nuntil 60 [1] Voltage\ntap Voltage\nuntil 60 [audio] Playing: Cobalt Avenue -");

                string artist = LauncherRun.After(output, "show");
                Assert.Contains("Pivot MyMusicArtistPivot: \"Mira Solstice\"", artist);
                Assert.Contains("[0] Blue Hours", artist);
                Assert.Contains("[0] Midnight Tram", artist);
                int albumAt = output.IndexOf("page: Nokia.Media.MusicClient.Pages.MyMusic.MyMusicAlbum ");
                Assert.True(albumAt > 0, output);
                string album = output.Substring(albumAt);
                Assert.Contains("TextBlock: \"Low Tide\"", album);
                Assert.Contains("TextBlock ArtistName: \"The Harbour Lights\"", album);
                Assert.Contains("[0] Shoreline", album);
                int playlistAt = output.IndexOf("page: Nokia.Media.MusicClient.Pages.MyMusic.MyMusicPlaylist ");
                Assert.True(playlistAt > 0, output);
                string playlist = output.Substring(playlistAt);
                Assert.Contains("TextBlock PageTitle: \"Evening Mix\"", playlist);
                Assert.Contains("[0] Lanterns on the Pier", playlist);
                Assert.Contains("[audio] Playing: Mira Solstice - Midnight Tram", output);
                Assert.DoesNotContain("skip limit reached", LauncherRun.LastShow(output));
                // The artist's songs are listed by title (Crosswalk, Voltage; track 1 is Voltage): the tapped one plays.
                Assert.Contains("[audio] Playing: Cobalt Avenue - Voltage", output);
            }
        }

        [Fact]
        public void AfterAMixTheGenresSongsPlayerFollowsTheNextSongWithoutTheMixsNameOrButtons()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse + "tap MixRadioButton\nuntil 60 [0] Guitar Anthems\ntap Guitar Anthems\n" +
                    "until 60 [audio] Playing: The Paper Lanterns\nback\nback\nuntil 60 page: Nokia.Media.MusicClient.Pages.MainPage\n" +
                    "tap MyMusicButton\nuntil 60 [0] Evening Mix\ntap Pop\nuntil 60 Undertow\ntap Lanterns on the Pier\n" +
                    "until 60 [audio] Playing: The Harbour Lights - Lanterns on the Pier\ntask AudioPlayer.SkipNext\n" +
                    "until 60 [audio] Playing: The Harbour Lights - Undertow\nuntil 30 TrackTitle: \"Undertow\"\nshow");

                string player = LauncherRun.LastShow(output);
                Assert.Contains("TextBlock TrackTitle: \"Undertow\"", player);
                Assert.Contains("Button SkipBackButton", player);
                Assert.DoesNotContain("Guitar Anthems", player);
                Assert.DoesNotContain("ThumbsUpButton", player);
                Assert.DoesNotContain("ShareButton", player);
            }
        }

        // The playlist page opened with a name that no playlist of the collection has (or with none): the page's check
        // fails as the artist's and album's do, so a change of the collection leaves the page instead of keeping it
        // with no playlist.
        [Theory]
        [InlineData("Road Trip")]
        [InlineData(null)]
        public void APlaylistPageWithNoSuchPlaylistIsLeftWhenTheCollectionChanges(string playlistName)
        {
            EventHandler<MediaLibraryEventArgs> libraryChanged = null;
            string navigation = string.Empty;
            var playlistPage = new MyMusicPlaylistViewModel
            {
                MediaNavigation = InterfaceFake<IMediaNavigation>.With((name, args) => playlistName),
                MediaLibrary = InterfaceFake<IMediaLibrary>.With((name, args) =>
                {
                    libraryChanged = name == "add_LibraryChanged" ? (EventHandler<MediaLibraryEventArgs>)args[0] : libraryChanged;
                    return null;
                }),
                Navigation = InterfaceFake<INavigationModel>.With((name, args) =>
                {
                    navigation += name + ";";
                    return name == "get_CanGoBack" ? (object)true : null;
                }),
            };
            playlistPage.NavigatedTo();
            Assert.Equal(string.Empty, navigation);

            libraryChanged(null, new MediaLibraryEventArgs(MediaLibraryChangeKind.SongDeleted, null));
            Assert.Equal("get_CanGoBack;GoBack;", navigation);
        }
    }
}
