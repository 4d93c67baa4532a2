using System.Collections.Generic;
using System;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Types.Home
{
    /// <summary>
    /// One tile of the home screen: what it is, the mix it plays (where it plays one), its label,
    /// where it came from (reported to analytics when it is opened) and when it was last changed.
    /// </summary>
    public class HomeItem : MusicItem
    {
        public HomeItemType ItemType { get; set; }

        public Mix Mix { get; set; }

        public HomeItemTag Tag { get; set; }

        public string Source { get; set; }

        public int LikedArtistCount { get; set; }

        public DateTime Timestamp { get; set; }

        /// <summary>
        /// The artists the item's mix features (none when the item has no mix).
        /// </summary>
        public List<Artist> FeaturedArtists
        {
            get { return Mix != null && Mix.FeaturedArtists != null ? Mix.FeaturedArtists : new List<Artist>(); }
        }

        public static HomeItem FromJToken(JToken item, IMusicClientSettings settings)
        {
            if (item == null)
            {
                return null;
            }

            JToken mixToken = item["mix"];
            Mix mix = mixToken != null && mixToken.Type == JTokenType.Object ? Mix.FromJTokenPrivate(mixToken, settings) : null;
            return new HomeItem
            {
                Id = item.Value<string>("id") ?? (mix != null ? mix.Id : null),
                Name = item.Value<string>("name") ?? (mix != null ? mix.Name : null),
                ItemType = ParseHelper.ParseEnumOrDefault<HomeItemType>(item.Value<string>("type"), HomeItemType.Unknown),
                Mix = mix,
                Tag = HomeItemTag.FromJToken(item["tag"]),
                Source = item.Value<string>("source"),
                LikedArtistCount = item.Value<int?>("likedartistcount") ?? 0,
                Timestamp = item.Value<DateTime?>("timestamp") ?? DateTime.MinValue,
                Thumb100Uri = mix != null ? mix.Thumb100Uri : null,
                Thumb200Uri = mix != null ? mix.Thumb200Uri : null,
                Thumb320Uri = mix != null ? mix.Thumb320Uri : null,
            };
        }
    }
}
