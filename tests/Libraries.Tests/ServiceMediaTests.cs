using System;
using System.Net;
using Newtonsoft.Json.Linq;
using Nokia.Service.Media;
using Nokia.Service.Media.Types;
using Nokia.Service.Media.Types.Account;
using Nokia.Service.Media.Types.Radio;
using Xunit;

namespace Libraries.Tests
{
    /// <summary>040: radio stations built from the service's JSON, and the service codes the app reads.</summary>
    public class ServiceMediaTests
    {
        private const string MixJson = @"{
            ""id"": ""mix1"", ""name"": ""Evening"", ""description"": ""calm"", ""parentaladvisory"": true,
            ""paging"": { ""total"": 25 },
            ""thumbnails"": { ""200x200"": ""http://127.0.0.1/a.jpg"" },
            ""streamingrestricted"": true,
            ""message"": { ""text"": ""Not here"", ""infourl"": ""http://127.0.0.1/info"" },
            ""items"": [ {
                ""id"": ""t1"", ""name"": ""Song"", ""duration"": 180, ""stationtrackindex"": 4, ""parentaladvisory"": true,
                ""creators"": { ""performers"": [ { ""id"": ""ar1"", ""name"": ""Band"" } ] },
                ""takenfrom"": { ""name"": ""Album"" },
                ""thumbnails"": { ""200x200"": ""http://127.0.0.1/t.jpg"" },
                ""links"": [ {}, { ""rel"": ""http://api.ent.example/rel/stream"", ""href"": ""http://127.0.0.1/s.mp3"" } ]
            } ]
        }";

        [Fact]
        public void DiscoveryStationIsBuiltWithItsTracksFromJson()
        {
            var station = RadioStationFactory.Create(JToken.Parse(MixJson), MusicSourceType.Discovery, false, DataFillLevel.Full);

            var mix = Assert.IsAssignableFrom<IGarvaToStation>(station);
            Assert.Equal("mix1", mix.Id);
            Assert.Equal("Evening", mix.Name);
            Assert.Equal(25, mix.TrackCount);
            Assert.False(mix.ParentalAdvisory);
            Assert.True(mix.StreamingRestricted);
            Assert.Equal("Not here", mix.MessageText);
            var track = Assert.Single(mix.RadioTracks);
            Assert.Equal(new Uri("http://127.0.0.1/s.mp3"), track.StandardSource);
            Assert.Null(track.HighQualitySource);
            Assert.Equal("Album", track.AlbumName);
            Assert.Equal("Band", track.ArtistName);
            Assert.Equal(4, track.StationTrackIndex);
            Assert.True(MusicSourceType.Discovery.IsRadioType());
            Assert.False(MusicSourceType.Discovery.IsDynamicType());
        }

        [Fact]
        public void MinimalFillSkipsTracksAndUnbuildableTypesAreRefused()
        {
            var station = RadioStationFactory.Create(JToken.Parse(MixJson), MusicSourceType.Artist, true);

            Assert.IsAssignableFrom<ICreateRadioStation>(station);
            Assert.Empty(station.RadioTracks);
            Assert.True(station.ParentalAdvisory);
            Assert.Null(RadioStationFactory.Create(null, MusicSourceType.Artist, true));
            Assert.Throws<InvalidOperationException>(() => RadioStationFactory.Create(JToken.Parse(MixJson), MusicSourceType.Preview, true));
        }

        [Fact]
        public void HttpStatusMapsToTheCommandStatusByName()
        {
            Assert.Equal(ApiCommandStatusCode.Success, HttpStatusCode.OK.ToApiCommandStatusCode());
            Assert.Equal(ApiCommandStatusCode.NotFound, HttpStatusCode.NotFound.ToApiCommandStatusCode());
            Assert.NotEqual(ApiCommandStatusCode.NetworkRequestTimeout, HttpStatusCode.RequestTimeout.ToApiCommandStatusCode());
        }

        [Fact]
        public void DownloadUsageHasTheServerSpellingOrIsRefused()
        {
            Assert.Equal("permanentDownload", DownloadUsageType.Alc.ToDownloadUsageString());
            Assert.Equal("unlimitedmusic", DownloadUsageType.Cwm.ToDownloadUsageString());
            // The phone app's names for the two rights (its purchase and unlimited-music downloads).
            Assert.Equal("permanentDownload", DownloadUsageType.Stream.ToDownloadUsageString());
            Assert.Equal("unlimitedmusic", DownloadUsageType.NMU.ToDownloadUsageString());
            Assert.Throws<InvalidOperationException>(() => ((DownloadUsageType)99).ToDownloadUsageString());
        }
    }
}
