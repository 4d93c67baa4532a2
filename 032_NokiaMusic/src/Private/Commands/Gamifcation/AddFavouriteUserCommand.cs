/*
 * Adds another user, identified by a hash, to the current user's favourites with a PUT and reads
 * back a list of gamification profiles. AppendUriPath builds the path from UserId, and
 * BuildRequestBody builds the JSON body from FavouriteUserHash. Each throws ArgumentException when
 * its value is null or empty. The reply's "profiles" array is converted entry by entry through the
 * shared delegate.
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
    internal sealed class AddFavouriteUserCommand : JsonMusicClientCommand<ListResponse<IGamificationProfile>>
    {
        public string FavouriteUserHash { get; set; }
        internal override bool RequiresCountryCode { get { return false; } }
        internal override string ContentType { get { return ContentTypeJson; } }
        internal override HttpMethod HttpMethod { get { return HttpMethod.Put; } }
        /// <summary>
        /// The field is static, so one delegate serves every instance; it adapts
        /// GamificationProfile.FromJToken to the (token, settings) delegate shape.
        /// </summary>
        private static JTokenConversionDelegate<IGamificationProfile> ConversionDelegate = (jtoken, settings) => GamificationProfile.FromJToken(jtoken, settings);
        internal override string BuildRequestBody()
        {
            if (string.IsNullOrEmpty(FavouriteUserHash))
            {
                throw new ArgumentException("FavouriteUserHash must be set.");
            }

            // The body holds a single property; a hash of "abc" gives {"user-id-hash":"abc"},
            // written without whitespace because of Formatting.None.
            JObject json = new JObject
            {
                new JProperty("user-id-hash", FavouriteUserHash)
            };
            return json.ToString(Formatting.None);
        }

        internal override void AppendUriPath(StringBuilder uri)
        {
            if (string.IsNullOrEmpty(UserId))
            {
                throw new ArgumentException("UserId must be set.");
            }
            uri.AppendFormat("users/{0}/achievements/favourites", UserId);
        }

        internal override ListResponse<IGamificationProfile> HandleRawResponse(Response<JObject> rawResponse)
        {
            return ListItemResponseHandler(rawResponse, "profiles", ConversionDelegate);
        }
    }
}
