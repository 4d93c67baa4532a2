using System;
using System.Threading;
using System.Threading.Tasks;
using GarvaTo.Features.Library;
using GarvaTo.Features.Library.Types;
using Nokia.Music.Types;
using Xunit;

namespace FeaturesGarvaTo.Tests
{
    /// <summary>
    /// Saving songs offline: the media manager asks the music service for their download links.
    /// </summary>
    [Collection("service")]
    public sealed class SavedSongDownloadTests : IDisposable
    {
        private readonly ServiceFixture _service;
        private readonly TestHost _host = new TestHost();

        public SavedSongDownloadTests(ServiceFixture service)
        {
            _service = service;
        }

        public void Dispose()
        {
            _host.Dispose();
        }

        [Fact]
        public async Task SongsWhoseLinkRequestFailedAreAskedForAgain()
        {
            // The service gives links to subscribers only, so the anonymous listener's request fails.
            var client = await _service.AnonymousClientAsync();
            var manager = new MediaManager(client, _host, null, _host);
            var song = Song.FromProduct(new Product { Id = "t300", Name = "Dusk Road", Category = Category.Track });
            int linkRequests = 0;
            Action<string> answered = line =>
            {
                if (line.Contains("/medialinks/"))
                {
                    Interlocked.Increment(ref linkRequests);
                }
            };
            _service.Host.RequestAnswered += answered;
            try
            {
                var first = await manager.Download("t300", song);
                var second = await manager.Download("t300", song);

                Assert.False(first.Succeeded);
                // Saving again asks the service again; it is not taken for a song already on its way.
                Assert.False(second.Duplicates);
                Assert.False(second.Succeeded);
                Assert.Equal(2, linkRequests);
            }
            finally
            {
                _service.Host.RequestAnswered -= answered;
            }
        }
    }
}
