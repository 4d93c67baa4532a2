using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Nokia.Music;
using Nokia.Music.Types;
using Xunit;

namespace MusicApi.Tests
{
    /// <summary>
    /// One test per job, through MusicClient against the stand-in.
    /// </summary>
    [Collection("service")]
    public sealed class JobTests
    {
        private readonly ServiceFixture _service;

        public JobTests(ServiceFixture service)
        {
            this._service = service;
        }

        [Fact]
        public async Task SearchArtistsFindsTheArtist()
        {
            var response = await this._service.Client().SearchArtistsAsync("lantern");

            Assert.True(response.Succeeded);
            var artist = Assert.Single(response.Result);
            Assert.Equal("a100", artist.Id);
            Assert.Equal("The Paper Lanterns", artist.Name);
            Assert.Equal("rock", artist.Genres.Single().Id);
            Assert.Equal(1, response.TotalResults);
        }

        [Fact]
        public async Task ArtistProductsListsAlbumsNewestFirst()
        {
            var response = await this._service.Client().GetArtistProductsAsync("a100", Category.Album);

            Assert.True(response.Succeeded);
            Assert.Equal(new[] { "p201", "p200" }, response.Result.Select(p => p.Id));
            Assert.All(response.Result, p => Assert.Equal(Category.Album, p.Category));
        }

        [Fact]
        public async Task MixGroupGivesItsMixes()
        {
            var response = await this._service.Client().GetMixesAsync("g400");

            Assert.True(response.Succeeded);
            Assert.Equal(new[] { "Guitar Anthems", "Late Night Jazz", "Electro Pop" }, response.Result.Select(m => m.Name));
            Assert.Equal(SeedType.ArtistId, response.Result[0].Seeds[0].Type);
        }

        [Fact]
        public async Task GetProductGivesAlbumWithTracks()
        {
            var response = await this._service.Client().GetProductAsync("p200");

            Assert.True(response.Succeeded);
            var album = response.Result;
            Assert.Equal("Lanterns at Dusk", album.Name);
            Assert.Equal("The Paper Lanterns", album.ArtistName);
            Assert.Equal(3, album.Tracks.Count);
            Assert.Equal("Lanterns at Dusk", album.Tracks[0].TakenFrom.Name);
            Assert.Equal(7.99, album.Price.Value);
        }

        [Fact]
        public async Task UnknownProductIsNotFound()
        {
            var response = await this._service.Client().GetProductAsync("p999");

            Assert.False(response.Succeeded);
            Assert.Null(response.Result);
            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
            var error = Assert.IsType<ApiCallFailedException>(response.Error);
            Assert.Equal(HttpStatusCode.NotFound, error.StatusCode);
            Assert.Contains("notfound", response.ErrorResponseBody);
        }

        [Fact]
        public async Task GenresAndLanguagesAreListed()
        {
            var client = this._service.Client();

            var genres = await client.GetGenresAsync();
            var languages = await client.GetLanguagesAsync();

            Assert.Equal("Rock", genres.Result.First(g => g.Id == "rock").Name);
            Assert.Equal(new[] { "en", "de", "fi" }, languages.Result.Select(l => l.Id));
        }
    }
}
