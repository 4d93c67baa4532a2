/*
 * Resolves an artist image to a locally cached URI by building an ArtistImageCacheItem and handing
 * it to the injected media cache. Both public overloads fill in the default cache lifetime and
 * reject requests with neither an id nor a name. They create a fresh music client from the factory
 * per call and delegate to one private helper. That helper either adds the item to the cache,
 * which may download it, or, when online access is disallowed, only looks up what is already
 * cached. Misses and a failed online add come back as null.
 */
using System;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core.Models.Caching;
using Nokia.Media.MusicClient.Models.CommonFeatures;
using Nokia.Music;
using Nokia.Music.Private;

namespace Nokia.Media.MusicClient.Models.Artist
{
    public class ArtistToImage : IArtistToImage
    {
        /// <summary>
        /// Lifetime used when the caller passes no cacheAgeDays: 30 becomes TimeSpan.FromDays(30)
        /// on the cache item.
        /// </summary>
        private const int CacheAgeDays = 30;
        private readonly IMediaCache _mediaCache;
        private readonly IMusicClientFactory _musicApiFactory;
        
        public ArtistToImage(IMusicClientFactory musicApiFactory, IMediaCache mediaCache)
        {
            _musicApiFactory = musicApiFactory;
            _mediaCache = mediaCache;
        }

        public async Task<string> GetArtistImageAsync(string artistId, string artistName, ArtistImageCacheItem.ImageDimensions dimensions, int? cacheAgeDays = null, bool allowOnline = true)
        {
            int cacheAge = cacheAgeDays ?? CacheAgeDays;
            // Either a non-empty id or a name with some non-whitespace text is enough. With id
            // null and name "  ", the method returns null without creating a client.
            if (!string.IsNullOrEmpty(artistId) || !string.IsNullOrWhiteSpace(artistName))
            {
                IMusicClient client = _musicApiFactory.Create();
                ArtistImageCacheItem entry = ArtistImageCacheItem.Create(TimeSpan.FromDays(cacheAge), client, artistId, artistName, dimensions);
                return await DoGetArtistImage(allowOnline, entry);
            }

            return null;
        }

        public async Task<string> GetArtistImageAsync(string artistId, string artistName, int height, int width, int? cacheAgeDays = null, bool allowOnline = true)
        {
            int cacheAge = cacheAgeDays ?? CacheAgeDays;
            if (!string.IsNullOrEmpty(artistId) || !string.IsNullOrWhiteSpace(artistName))
            {
                IMusicClient client = _musicApiFactory.Create();
                ArtistImageCacheItem entry = ArtistImageCacheItem.Create(TimeSpan.FromDays(cacheAge), client, artistId, artistName, height, width);
                return await DoGetArtistImage(allowOnline, entry);
            }

            return null;
        }

        /// <summary>
        /// With allowOnline, Add may fetch and store the image, and only the Cached and
        /// AlreadyExists results yield the item's CachedUri; any other result falls through to
        /// null. Without it, Fetch looks only in the cache, and a miss gives null.
        /// </summary>
        private async Task<string> DoGetArtistImage(bool allowOnline, ArtistImageCacheItem entry)
        {
            if (allowOnline)
            {
                try
                {
                    AddResult addResult = await _mediaCache.Add(entry);                
                    if (addResult == AddResult.Cached || addResult == AddResult.AlreadyExists)
                    {
                        return entry.CachedUri;
                    }                    
                }
                catch
                {  
                    // Any exception from the online add is swallowed and reported as no image.
                    return null;
                }
            }
            else
            {
                CacheItemBase cachedItem = await _mediaCache.Fetch(entry);
                if( cachedItem != null)
                {
                    return cachedItem.CachedUri;
                }
            }

            return null;
        }
    }
}
