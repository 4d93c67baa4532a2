using Newtonsoft.Json.Linq;
using Nokia.Music.Internal.Parsing;

namespace Nokia.Music.Private.Types.Radio
{
    /// <summary>
    /// Options sent with the seeds of a new play session ("options": { "mode": ... }).
    /// </summary>
    public sealed class PlaySessionOptions
    {
        public PlaySessionDiscoveryMode Mode { get; set; }

        public JObject ToJToken()
        {
            return new JObject { { "mode", this.Mode.ToString().ToLowerInvariant() } };
        }

        public static PlaySessionOptions FromJToken(JToken token)
        {
            if (token == null || token.Type != JTokenType.Object)
            {
                return null;
            }

            return new PlaySessionOptions { Mode = ParseHelper.ParseEnumOrDefault(token.Value<string>("mode"), PlaySessionDiscoveryMode.Default) };
        }
    }
}
