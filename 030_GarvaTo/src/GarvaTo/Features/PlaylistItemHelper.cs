/*
 * Turns a JSON token into a playlist item by checking marker keys in a fixed order: product, ad,
 * offline item, then song. The first key present picks the item type, so a token holding both
 * product and song keys becomes a product item. A token with none of the keys gives null.
 */
using GarvaTo.Features.Playlists.Types;
using Newtonsoft.Json.Linq;
using GarvaTo.Features.Playlists.PlaylistProviders;

namespace GarvaTo.Features
{
    public static class PlaylistItemHelper
    {
        public static IPlaylistItem FromJToken(JToken jtoken)
        {
            // guard null values
            if (null != jtoken["Product"])
            {
                return ProductPlaylistItem.FromJToken(jtoken);
            }

            if (null != jtoken[VastAdPlaylistItem.AdKey])
            {
                return VastAdPlaylistItem.FromJToken(jtoken);
            }

            if (null != jtoken[OfflinePlaylistItem.OfflinePlaylistItemKey])
            {
                return OfflinePlaylistItem.FromJToken(jtoken);
            }

            if (null != jtoken["Song"])
            { 
                return StoredMediaPlaylistItem.FromJToken(jtoken);
            }

            return null;
        }
    }
}
