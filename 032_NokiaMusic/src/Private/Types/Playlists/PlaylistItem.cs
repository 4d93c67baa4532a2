using Newtonsoft.Json.Linq;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Types.Playlists
{
    /// <summary>
    /// One track of a user playlist stored by the service.
    /// </summary>
    public sealed class PlaylistItem
    {
        public PlaylistItem(Product item)
        {
            Item = item;
        }

        public Product Item { get; private set; }

        public JObject ToJToken()
        {
            return new JObject { { "id", Item != null ? Item.Id : null } };
        }
    }
}
