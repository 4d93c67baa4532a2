/*
 * Resolves artist image URIs through the music client and caches each result in memory. Normal
 * images are looked up by name at 320x320. Full-screen images at 1280x960 prefer the artist id and
 * fall back to the name. All lookups go through GetImageCore, which checks the key for blanks,
 * returns a cached URI when there is one, and otherwise calls the client and stores the answer.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Music;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.Models.Image
{
    internal sealed class ArtistImageProvider : IArtistImageProvider
    {
        /// <summary>
        /// Static, so at most five lookups run at once across every instance of this provider.
        /// </summary>
        private static readonly SemaphoreSlim SemaphoreImageLoading = new SemaphoreSlim(5);

        private readonly IDictionary<string, Uri> _artistToFullScreenUrlById = new Dictionary<string, Uri>();
        private readonly IDictionary<string, Uri> _artistToFullScreenUrlByName = new Dictionary<string, Uri>();

        private readonly IDictionary<string, Uri> _artistToNormalUrl = new Dictionary<string, Uri>();

        [Inject]
        public IMusicClient MusicClient { private get; set; }

        public Task<Uri> GetArtistImageUrl(string artistName)
        {
            return GetImageCore(_artistToNormalUrl, artistName, () => MusicClient.GetArtistImageUriByName(artistName, 320, 320));
        }

        public Task<Uri> GetFullScreenArtistImage(string artistId, string artistName)
        {
            // An id wins over a name. With both blank, the result is null and the semaphore is
            // never touched.
            if (!string.IsNullOrWhiteSpace(artistId))
            {
                return GetFullScreenArtistImageUrlById(artistId);
            }

            if (!string.IsNullOrWhiteSpace(artistName))
            {
                return GetFullScreenArtistImageByName(artistName);
            }

            return Task.FromResult<Uri>(null);
        }

        private Task<Uri> GetFullScreenArtistImageByName(string artistName)
        {
            return GetImageCore(_artistToFullScreenUrlByName, artistName, () =>
                MusicClient.GetArtistImageUriByName(artistName, 1280, 960));
        }

        private Task<Uri> GetFullScreenArtistImageUrlById(string artistId)
        {
            return GetImageCore(_artistToFullScreenUrlById, artistId, () =>
                MusicClient.GetArtistImageUriById(artistId, 1280, 960));
        }

        private async Task<Uri> GetImageCore(IDictionary<string, Uri> collection, string key, ImageUriDelegate makeCall)
        {
            try
            {
                await SemaphoreImageLoading.WaitAsync();

                if (string.IsNullOrWhiteSpace(key))
                {
                    return null;
                }

                if (collection.ContainsKey(key))
                {
                    return collection[key];
                }

                // The client call runs synchronously while the semaphore slot is held. Its result
                // is cached even when null, so a later request for the same key reuses it.
                var uri = makeCall();

                collection[key] = uri;

                return uri;
            }
            finally
            {
                SemaphoreImageLoading.Release();
            }
        }

        private delegate Uri ImageUriDelegate();
    }
}
