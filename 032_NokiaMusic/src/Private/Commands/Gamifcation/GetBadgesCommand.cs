/*
 * Fetches the current user's achievement badges from users/{UserId}/achievements. Each entry of
 * the standard items array is mapped through Badge.FromJToken.
 */
using Nokia.Music.Commands;
using Nokia.Music.Internal;
using Nokia.Music.Private.Types.Gamification;
using System.Net.Http;
using Nokia.Music.Private.Internal;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Commands.Gamifcation
{
    internal sealed class GetBadgesCommand : JsonMusicClientCommand<ListResponse<IBadge>>
    {
        internal override bool RequiresCountryCode { get { return false; } }
        internal override string ContentType { get { return ContentTypeJson; } }
        internal override void AppendUriPath(StringBuilder uri)
        {
            // UserId is not checked here; a null or empty value is formatted as empty text, giving
            // users//achievements.
            uri.AppendFormat("users/{0}/achievements", UserId);
        }
        internal override ListResponse<IBadge> HandleRawResponse(Response<JObject> rawResponse)
        {
            return ListItemResponseHandler(rawResponse, ArrayNameItems, Badge.FromJToken);
        }
    }
}
