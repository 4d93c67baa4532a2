using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Private.Commands;

namespace Nokia.Music.Private.Types.Media
{
    /// <summary>
    /// The stream or download addresses of one track, by sound quality.
    /// </summary>
    public sealed class MediaLink
    {
        public MediaLink()
        {
            LinkUris = new Dictionary<SoundQuality, Uri>();
        }

        public string Id { get; set; }

        public Dictionary<SoundQuality, Uri> LinkUris { get; private set; }

        /// <summary>
        /// Reads { "id": ..., "links": [ { "quality": "high", "uri": ... }, ... ] }; links with an
        /// unknown quality or no usable address are skipped.
        /// </summary>
        public static MediaLink FromJToken(JToken token)
        {
            if (token == null || token.Type != JTokenType.Object)
            {
                return null;
            }

            MediaLink link = new MediaLink { Id = token.Value<string>("id") };
            JArray links = token["links"] as JArray;
            if (links != null)
            {
                foreach (JToken item in links)
                {
                    string quality = item.Value<string>("quality");
                    string address = item.Value<string>("uri");
                    SoundQuality parsed;
                    Uri uri;
                    if (quality != null && Enum.TryParse(quality, true, out parsed) && Uri.TryCreate(address, UriKind.Absolute, out uri))
                    {
                        link.LinkUris[parsed] = uri;
                    }
                }
            }

            return link;
        }
    }
}
