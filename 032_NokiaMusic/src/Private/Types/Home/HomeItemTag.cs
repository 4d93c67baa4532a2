using Newtonsoft.Json.Linq;
using Nokia.Music.Internal.Parsing;

namespace Nokia.Music.Private.Types.Home
{
    /// <summary>
    /// The label on a home-screen tile: its kind and, where the service gives one, its own text.
    /// </summary>
    public sealed class HomeItemTag
    {
        public HomeItemTagType Type { get; set; }

        public string Text { get; set; }

        public static HomeItemTag FromJToken(JToken item)
        {
            if (item == null || item.Type != JTokenType.Object)
            {
                return null;
            }

            return new HomeItemTag
            {
                Type = ParseHelper.ParseEnumOrDefault<HomeItemTagType>(item.Value<string>("type"), HomeItemTagType.Unknown),
                Text = item.Value<string>("text")
            };
        }

        public JObject ToJToken()
        {
            return new JObject { { "type", Type.ToString() }, { "text", Text } };
        }
    }
}
