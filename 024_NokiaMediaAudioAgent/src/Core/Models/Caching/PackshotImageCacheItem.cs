/*
 * Describes a cached packshot image tied to one artist: the lifespan and origin URI go to the base
 * class, and the cache key is the artist id itself, so each artist has one key.
 */
using System;

namespace Nokia.Media.AudioAgent.Core.Models.Caching
{
    public class PackshotImageCacheItem : CacheItemBase
    {
        public PackshotImageCacheItem()
        {
        }

        public PackshotImageCacheItem(TimeSpan absoluteLifeSpan, string originUri, string artistId)
            : base(absoluteLifeSpan, originUri)
        {
            ItemType = ItemCacheType.Packshot;
            ArtistId = artistId;
            Key = GenerateKey(artistId);
        }

        public string ArtistId { get; set; }

        public static string GenerateKey(string artistId)
        {
            return artistId;
        }
    }
}
