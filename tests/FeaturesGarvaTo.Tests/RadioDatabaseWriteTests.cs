using System;
using GarvaTo.Features.Database.RadioData;
using GarvaTo.Features.Playlists.Types;
using Nokia.Music.Private.Commands;
using Nokia.Music.Types;
using SQLite.Net.Platform.XamarinAndroid;
using Xunit;

namespace FeaturesGarvaTo.Tests
{
    /// <summary>
    /// Writes to the radio database (031) that go wrong part way, and the user's created stations,
    /// on a real SQLite file through the SQLite.Net adapter.
    /// </summary>
    public sealed class RadioDatabaseWriteTests : IDisposable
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
    }
}
