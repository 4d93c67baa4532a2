/*
 * Describes a cached audio track for one entity at one sound quality, with a key that joins the
 * entity id and the quality name.
 */
using System;
using Nokia.Music.Private.Commands;

namespace Nokia.Media.AudioAgent.Core.Models.Caching
{
    public class TrackCacheItem : CacheItemBase
    {
        public TrackCacheItem()
        {
        }

        public TrackCacheItem(TimeSpan absoluteLifeSpan, string originUri, string entityId, SoundQuality soundQuality)
            : base(absoluteLifeSpan, originUri)
        {
            EntityId = entityId;
            ItemType = ItemCacheType.Track;
            Quality = soundQuality;
            Key = GenerateKey(entityId, soundQuality);
        }

        public string EntityId { get; set; }
        public SoundQuality Quality { get; set; }

        /// <summary>
        /// A key ending in High, in any case, sets Quality to High, which restores it when Key is
        /// assigned after the parameterless constructor; other keys leave Quality as it is.
        /// </summary>
        public override string Key
        {
            get { return base.Key; }
            set
            {
                if (value != null && value.EndsWith("High", StringComparison.OrdinalIgnoreCase))
                {
                    Quality = SoundQuality.High;
                }

                base.Key = value;
            }
        }

        /// <summary>
        /// Entity "123" at High gives "123High", the ending the Key setter checks.
        /// </summary>
        public static string GenerateKey(string entityId, SoundQuality soundQuality)
        {
            return entityId + soundQuality;
        }
    }
}
