using Newtonsoft.Json.Linq;
using Nokia.Music.Internal;

namespace Nokia.Music.Types
{
    /// <summary>
    /// Reads a search result by its "type": artists, products (collections and tracks), mixes and
    /// mix groups. Unknown types are skipped.
    /// </summary>
    internal static class MusicItemParser
    {
        internal static MusicItem FromJToken(JToken item, IMusicClientSettings settings)
        {
            if (item == null || item.Type != JTokenType.Object)
            {
                return null;
            }

            switch (item.Value<string>("type"))
            {
                case "musicartist":
                    return Artist.FromJToken(item, settings);
                case "musiccollection":
                case "musictrack":
                    return Product.FromJToken(item, settings);
                case "mix":
                    return Mix.FromJToken(item, settings);
                case "mixgroup":
                    return MixGroup.FromJToken(item, settings);
                default:
                    return null;
            }
        }

        /// <summary>
        /// A suggestion is a plain string or an item with a name.
        /// </summary>
        internal static string SuggestionFromJToken(JToken item, IMusicClientSettings settings)
        {
            if (item == null)
            {
                return null;
            }

            return item.Type == JTokenType.Object ? item.Value<string>("name") : item.ToString();
        }
    }
}
