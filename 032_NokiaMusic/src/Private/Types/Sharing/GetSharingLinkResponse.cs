/*
 * Share-link reply. FromJToken returns null unless the "uri" value parses as an absolute URI, so a
 * missing, relative or malformed link yields no object.
 */
using System;

using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Sharing
{
    public sealed class GetSharingLinkResponse
    {
        GetSharingLinkResponse() { /* Force use of factory method. */ }

        public Uri ShareUri { get; private set; }

        public static GetSharingLinkResponse FromJToken(JObject rawResponse)
        {
            GetSharingLinkResponse ret = null;

            Uri linkUri;
            var rawUri = rawResponse.Value<string>("uri");

            if (Uri.TryCreate(rawUri, UriKind.Absolute, out linkUri))
            {
                ret = new GetSharingLinkResponse { ShareUri = linkUri };
            }

            // Callers get null rather than an exception for an unusable link and must check for
            // it.
            return ret;
        }
    }
}
