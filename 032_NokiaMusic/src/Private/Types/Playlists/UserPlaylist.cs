using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Types.Playlists
{
    /// <summary>
    /// A playlist the user keeps on the service: its name, version (ETag), last change and tracks
    /// in order.
    /// </summary>
    public sealed class UserPlaylist
    {
        public UserPlaylist()
        {
            Tracks = new List<Product>();
        }

        public string Id { get; set; }

        public string Name { get; set; }

        public string ETag { get; set; }

        public DateTime LastModified { get; set; }

        public List<Product> Tracks { get; set; }

        public JObject ToJToken()
        {
            var json = new JObject { { "type", "playlist" }, { "name", Name } };
            if (!string.IsNullOrEmpty(Id))
            {
                json.Add("id", Id);
            }

            json.Add("items", new JArray((Tracks ?? new List<Product>()).Select(t => new PlaylistItem(t).ToJToken())));
            return json;
        }

        internal static UserPlaylist FromJToken(JToken token, IMusicClientSettings settings)
        {
            if (token == null || token.Type != JTokenType.Object)
            {
                return null;
            }

            var items = token["items"] as JArray;
            return new UserPlaylist
            {
                Id = token.Value<string>("id"),
                Name = token.Value<string>("name"),
                ETag = token.Value<string>("etag"),
                LastModified = ParseHelper.ParseDate(token["lastmodified"]) ?? DateTime.MinValue,
                Tracks = items == null ? new List<Product>() : items.Select(i => Product.FromJToken(i, settings)).Where(p => p != null).ToList()
            };
        }
    }
}
