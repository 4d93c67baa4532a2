/*
 * Describes a cached player background image; its key is the base class's Encode of the origin
 * URI, so each distinct URI gets its own entry.
 */
using System;

namespace Nokia.Media.AudioAgent.Core.Models.Caching
{
    public class PlayerBackgroundCacheItem : CacheItemBase
    {
        public PlayerBackgroundCacheItem()
        {
        }

        public PlayerBackgroundCacheItem(TimeSpan absoluteLifeSpan, string originUri)
            : base(absoluteLifeSpan, originUri)
        {
            ItemType = ItemCacheType.PlayerBackground;
            Key = Encode(originUri);
        }
    }
}
