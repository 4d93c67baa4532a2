/*
 * Reads the current user's favourite users as a list of gamification profiles. The path is built
 * from UserId, which must be non-empty, and the "profiles" array of the reply is converted through
 * the shared delegate.
 */
using Nokia.Music.Commands;
using Nokia.Music.Internal;
using Nokia.Music.Private.Types.Gamification;
using System;
using System.Net.Http;
using Nokia.Music.Private.Internal;

using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Commands.Gamifcation
{
    internal sealed class GetFavouriteUsersCommand : JsonMusicClientCommand<ListResponse<IGamificationProfile>>
    {
        internal override bool RequiresCountryCode { get { return false; } }
        internal override string ContentType { get { return ContentTypeJson; } }
        private static JTokenConversionDelegate<IGamificationProfile> ConversionDelegate = (jtoken, settings) => GamificationProfile.FromJToken(jtoken, settings);
        internal override void AppendUriPath(StringBuilder uri)
        {
            if (string.IsNullOrEmpty(UserId))
            {
                throw new ArgumentException("UserId must be set.");
            }
            // This path is the same as AddFavouriteUserCommand's; only the HTTP method differs,
            // because this command keeps the inherited method and overrides no request body.
            uri.AppendFormat("users/{0}/achievements/favourites", UserId);
        }
        
        internal override ListResponse<IGamificationProfile> HandleRawResponse(Response<JObject> rawResponse)
        {
            // The same "profiles" array name as the add and delete commands, so all three replies
            // parse alike.
            return ListItemResponseHandler(rawResponse, "profiles", ConversionDelegate);
        }
    }
}
