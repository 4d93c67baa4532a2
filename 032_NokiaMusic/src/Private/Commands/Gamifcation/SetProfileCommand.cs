/*
 * Writes the current user's gamification profile with a PUT and returns the profile from the
 * reply. The path comes from UserId and the body from the profile's own ToJObject. Each step
 * throws ArgumentException when its input is missing. The reply is converted as a single item
 * through the shared delegate.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Internal;
using Nokia.Music.Private.Internal;
using Nokia.Music.Private.Types.Gamification;
using Nokia.Music.Types;
using System;
using System.Net.Http;
using System.Text;

namespace Nokia.Music.Private.Commands.Gamifcation
{
    internal sealed class SetProfileCommand : JsonMusicClientCommand<Response<IGamificationProfile>>
    {
        /// <summary>
        /// This property has the same name as the GamificationProfile type, which is why the
        /// delegate below spells out the full type name.
        /// </summary>
        public IGamificationProfile GamificationProfile { get; set; }
        internal override bool RequiresCountryCode { get { return false; } }
        internal override string ContentType { get { return ContentTypeJson; } }
        internal override HttpMethod HttpMethod { get { return HttpMethod.Put; } }
        /// <summary>
        /// Inside this class the bare name GamificationProfile resolves to the property, so the
        /// namespace is written out to reach the static FromJToken.
        /// </summary>
        private static JTokenConversionDelegate<IGamificationProfile> ConversionDelegate = (jtoken, settings) => Nokia.Music.Private.Types.Gamification.GamificationProfile.FromJToken(jtoken, settings);
        internal override void AppendUriPath(StringBuilder uri)
        {
            if (string.IsNullOrEmpty(UserId))
            {
                throw new ArgumentException("UserId must be set.");
            }
            uri.AppendFormat("users/{0}/achievements/profile", UserId);
        }
        internal override string BuildRequestBody()
        {
            if (GamificationProfile == null)
            {
                throw new ArgumentException("GamificationProfile must be set.");
            }

            // Serialization is left to the profile itself; the result is sent compact, with
            // Formatting.None.
            var json = GamificationProfile.ToJObject();
            return json.ToString(Formatting.None);
        }
        internal override Response<IGamificationProfile> HandleRawResponse(Response<JObject> rawResponse)
        {
            // The server's returned profile is converted, so callers get the stored state rather
            // than the object they sent.
            return this.ItemResponseHandler(rawResponse, ConversionDelegate);
        }
    }

}
