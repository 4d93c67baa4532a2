/*
 * Fetches the current user's own gamification profile. The path is built from UserId, which must
 * be non-empty, and the reply object is converted as one item through the shared delegate.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Internal;
using Nokia.Music.Private.Internal;
using Nokia.Music.Private.Types.Gamification;
using System;
using System.Net.Http;
using System.Text;

namespace Nokia.Music.Private.Commands.Gamifcation
{
    internal sealed class GetProfileCommand : JsonMusicClientCommand<Response<IGamificationProfile>>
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
            // This path is shared with FindProfileCommand and SetProfileCommand; with no "q"
            // parameter and no overridden method, it reads the caller's own profile.
            uri.AppendFormat("users/{0}/achievements/profile", UserId);
        }

        internal override Response<IGamificationProfile> HandleRawResponse(Response<JObject> rawResponse)
        {
            // The whole reply object is one profile, so the item handler is used rather than a
            // list handler.
            return this.ItemResponseHandler(rawResponse, ConversionDelegate);
        }
    }

}
