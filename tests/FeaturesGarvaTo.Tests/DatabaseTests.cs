using System;
using GarvaTo.Features.Account;
using GarvaTo.Features.Database;
using GarvaTo.Features.Database.RadioData;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Player;
using GarvaTo.Features.Playlists.Types;
using Nokia.Music.Private.Commands;
using Nokia.Music.Private.Types.Config;
using Nokia.Music.Types;
using SQLite.Net.Platform.XamarinAndroid;
using Xunit;

namespace FeaturesGarvaTo.Tests
{
    /// <summary>
    /// The radio and library databases (031) on real SQLite files through the SQLite.Net adapter,
    /// used through the layer's own models.
    /// </summary>
    public sealed class DatabaseTests : IDisposable
    {
        private readonly TestHost _host = new TestHost();

        public void Dispose()
        {
            _host.Dispose();
        }

        private MusicDataContext MusicData()
        {
            return new MusicDataContext(new MusicDatabaseInitializer(_host, new SQLitePlatformAndroid(), _host));
        }

        [Fact]
        public void SkipLimitIsReachedAfterTheAllowedSkipsAndClearedByReset()
        {
            var configuration = new CurrentStoreConfiguration();
            configuration.SetConfiguration(new StoreConfiguration
            {
                Territory = "gb",
                FeatureConfiguration = new FeatureConfiguration { SkipSettings = new SkipSettings { MaxAllowed = 2, SkipPeriod = TimeSpan.FromHours(1) } }
            });
            var skips = new SkipLimitModel(MusicData(), configuration);

            skips.RecordSkip();
            Assert.True(skips.HasSkipsRemaining);
            skips.RecordSkip();
            Assert.False(skips.HasSkipsRemaining);

            skips.ResetSkips();
            Assert.Equal(2, skips.SkipsRemaining);
        }

        [Fact]
        public void PlaySessionIsFoundByItsSeedsHashAndRemovedBySessionId()
        {
            var data = MusicData();
            var user = new User { Id = "user-1" };
            var seeds = new SeedCollection(Seed.FromArtistId("artist-1")) { ParameterHash = "hash-1" };
            data.CreateDynamicStation("session-1", user, seeds, null, "Artist mix");

            // The same station asked for with other seed JSON but the same hash is the session.
            var sameStation = new SeedCollection(Seed.FromArtistName("Artist One")) { ParameterHash = "hash-1" };
            Assert.Equal("session-1", data.GetDynamicStation(user, sameStation, null).SessionId);
            Assert.Null(data.GetDynamicStation(user, new SeedCollection(Seed.FromArtistId("artist-2")), null));

            var removed = data.RemoveDynamicStation("session-1");
            Assert.Equal("artist-1", Assert.Single(removed.Seeds).Id);
            Assert.Null(data.GetDynamicStation(user, seeds, null));
        }

        [Fact]
        public void LibrarySongsAndPlaylistsAreReadBackAsSaved()
        {
            var library = new LibraryDataContext(new LibraryDatabaseInitializer(_host, new SQLitePlatformAndroid(), _host));
            var album = new Product { Id = "album-1", Name = "Album", Category = Category.Album, Performers = new[] { new Artist { Id = "artist-1", Name = "Artist" } } };
            var song = Song.FromProduct(new Product { Id = "track-1", Name = "Song", Category = Category.Track, Duration = 200, Sequence = 1, TakenFrom = album, Performers = album.Performers });
            library.SaveSong(song, Album.FromProduct(album), new LibraryArtist { Id = "artist-1", Name = "Artist" });

            Assert.True(library.SongExists("track-1"));
            var stored = Assert.Single(library.FetchSongs("album-1", "artist-1"));
            Assert.Equal("Song", stored.Name);
            Assert.Equal(TimeSpan.FromSeconds(200), stored.Duration);

            var playlist = new Playlist { Id = "temp-1", Name = "Mine", PendingCreateSync = true };
            library.SavePlaylist(playlist, new IPlaylistSong[] { PlaylistSong.FromProduct(new Product { Id = "track-1", Name = "Song", Category = Category.Track, TakenFrom = album, Performers = album.Performers }) });
            var saved = Assert.Single(library.FetchPlaylists());
            Assert.True(saved.PendingCreateSync);
            Assert.Equal("track-1", Assert.Single(library.FetchPlaylistItems(saved.DatabaseId)).Id);
        }

        [Fact]
        public void TrackOfAStationSavedOfflineTwiceIsStoredOnTheRemainingCopy()
        {
            var data = MusicData();
            var mix = new Mix { Id = "mix-1", Name = "Offline mix" };
            data.CreateOfflineMix(mix, DateTime.UtcNow);
            data.CreateOfflineMix(mix, DateTime.UtcNow);

            // The lookup of the mix fails on the two copies; the write's fallback removes one copy
            // and stores the track on the other.
            int trackId = data.CreateTrackForOfflineStation(mix, new ProductPlaylistItem(new Product { Id = "track-1", Name = "Song" }, SoundQuality.High));

            Assert.NotEqual(0, trackId);
            Assert.Single(data.FetchOfflineMixesData());
            Assert.Equal("track-1", Assert.Single(data.FetchTracksForOfflineMix(mix)).ServiceId);
        }

        [Fact]
        public void CreatedStationIsRemovedByItsName()
        {
            var data = MusicData();
            data.AddArtistMix(new Mix { Name = "Artist One", Seeds = new SeedCollection(Seed.FromArtistId("artist-1")) });
            data.AddArtistMix(new Mix { Name = "Artist Two", Seeds = new SeedCollection(Seed.FromArtistId("artist-2")) });

            data.RemoveCreatedStation(new Mix { Name = "Artist One" });

            Assert.Equal("Artist Two", Assert.Single(data.FetchRecentArtistMixes()).Name);
        }

        private sealed class User : IUserId
        {
            public string Id { get; set; }
        }
    }
}
