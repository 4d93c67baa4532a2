/*
 * Removes a user from the current user's favourites with a DELETE and reads back the remaining
 * favourites as a list of gamification profiles. Both values it needs go into the URI path, so no
 * request body is built here. The path builder rejects an empty UserId or FavouriteUserHash with
 * ArgumentException.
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
    internal sealed class DeleteFavouriteUserCommand : JsonMusicClientCommand<ListResponse<IGamificationProfile>>
    {
        public string FavouriteUserHash { get; set; }
        internal override bool RequiresCountryCode { get { return false; } }
        internal override string ContentType { get { return ContentTypeJson; } }
        internal override HttpMethod HttpMethod { get { return HttpMethod.Delete; } }
        /// <summary>
        /// Static, so one delegate wrapping GamificationProfile.FromJToken is shared by all
        /// instances.
        /// </summary>
        private static JTokenConversionDelegate<IGamificationProfile> ConversionDelegate = (jtoken, settings) => GamificationProfile.FromJToken(jtoken, settings);
        internal override void AppendUriPath(StringBuilder uri)
        {
            if (string.IsNullOrEmpty(UserId))
            {
                throw new ArgumentException("UserId must be set.");
            }
            if (string.IsNullOrEmpty(FavouriteUserHash))
            {
                throw new ArgumentException("FavouriteUserHash must be set.");
            }
             
                // The hash is the last path segment; UserId "u1" and hash "h2" give
                // users/u1/achievements/favourites/h2.
                uri.AppendFormat("users/{0}/achievements/favourites/{1}", UserId, FavouriteUserHash);
        }

        internal override ListResponse<IGamificationProfile> HandleRawResponse(Response<JObject> rawResponse)
        {
            return ListItemResponseHandler(rawResponse, "profiles", ConversionDelegate);
        }
    }
}
