using System;
using System.Threading.Tasks;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Environment;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Private.Commands;
using Nokia.Music.Private.Types.Config;
using Nokia.Music.Types;
using Xunit;

namespace FeaturesNokia.Tests
{
    /// <summary>
    /// The radio database (031) on a real SQLite file, through the layer's own models.
    /// </summary>
    public sealed class MusicDatabaseTests : IDisposable
    {
        private readonly TestHost _host = new TestHost();

        public void Dispose()
        {
            this._host.Dispose();
        }

        [Fact]
        public async Task SkipLimitIsReachedAfterTheAllowedSkipsAndClearedByReset()
        {
            var configuration = new CurrentStoreConfiguration(this._host);
            await configuration.SetConfiguration(new StoreConfiguration
            {
                MusicClientConfiguration = new MusicClientConfiguration(),
                FeatureConfiguration = new FeatureConfiguration { SkipSettings = new SkipSettings { MaxAllowed = 2, SkipPeriod = TimeSpan.FromHours(1) } }
            });
            var skips = new SkipLimitModel(this._host.CreateMusicDataContext(), configuration);

            skips.RecordSkip();
            Assert.True(skips.HasSkipsRemaining);
            skips.RecordSkip();
            Assert.False(skips.HasSkipsRemaining);

            skips.ResetSkips();
            Assert.True(skips.HasSkipsRemaining);
        }

        [Fact]
        public void PlaySessionIsFoundBySeedsAndRemovedBySessionId()
        {
            var data = this._host.CreateMusicDataContext();
            var user = new Nokia.Music.Features.Account.AccountInfo { Id = "user-1" };
            var seeds = new SeedCollection(Seed.FromArtistId("artist-1"));

            data.CreateDynamicStation("session-1", user, seeds, null, "My mix");

            var session = data.GetDynamicStation(user, seeds, null);
            Assert.Equal("session-1", session.SessionId);
            Assert.Null(data.GetDynamicStation(user, new SeedCollection(Seed.FromArtistId("artist-2")), null));

            var removed = data.RemoveDynamicStation("session-1");
            Assert.Equal("artist-1", Assert.Single(removed.Seeds).Id);
            Assert.Null(data.GetDynamicStation(user, seeds, null));
        }

        [Fact]
        public void OfflineMixKeepsItsTracksAndNextTrackIndex()
        {
            var data = this._host.CreateMusicDataContext();
            var mix = new Mix { Id = "mix-1", Name = "Offline mix" };
            var track = new ProductPlaylistItem(new Product { Id = "track-1", Name = "Song" }, SoundQuality.High);

            data.CreateOfflineMix(mix, DateTime.UtcNow);
            int trackId = data.CreateTrackForOfflineStation(mix, track);
            data.MarkOfflineTrackAsReady(trackId);
            data.UpdateOfflineMixNextTrackIndex(mix, 3);

            var stored = Assert.Single(data.FetchTracksForOfflineMix(mix));
            Assert.Equal("track-1", stored.ServiceId);
            Assert.True(stored.IsOfflined);
            Assert.Equal(SoundQuality.High, stored.Quality);
            Assert.Equal(3, data.FetchOfflineMixData(mix).NextTrackIndex);

            data.DeleteOfflineMix(mix);
            Assert.Empty(data.FetchOfflineMixesData());
        }
    }
}
