using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Media
{
    /// <summary>
    /// The media links the service generated for a set of tracks.
    /// </summary>
    public sealed class MediaLinksResponse
    {
        public MediaLinksResponse()
        {
            Links = new List<MediaLink>();
        }

        public List<MediaLink> Links { get; set; }

        public static MediaLinksResponse FromJToken(JToken token)
        {
            JArray items = token == null ? null : (token as JArray ?? token["items"] as JArray);
            return new MediaLinksResponse
            {
                Links = items != null ? items.Select(MediaLink.FromJToken).Where(l => l != null).ToList() : new List<MediaLink>(),
            };
        }
    }
}
