/*
 * Looks up one gamification profile by name. The path is built under the current UserId, and the
 * name is passed as the "q" query parameter. AppendUriPath and BuildQueryStringParams each throw
 * ArgumentException when their value is null or empty. The reply object becomes a single-item
 * Response through ItemResponseHandler and the shared conversion delegate.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Internal;
using Nokia.Music.Private.Internal;
using Nokia.Music.Private.Types.Gamification;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace Nokia.Music.Private.Commands.Gamifcation
{
    internal sealed class FindProfileCommand : JsonMusicClientCommand<Response<IGamificationProfile>>
    {
        public string Name { get; set; }
        internal override bool RequiresCountryCode { get { return false; } }
        internal override string ContentType { get { return ContentTypeJson; } }
        private static JTokenConversionDelegate<IGamificationProfile> ConversionDelegate = (jtoken, settings) => GamificationProfile.FromJToken(jtoken, settings);
        internal override void AppendUriPath(StringBuilder uri)
        {
            if (string.IsNullOrEmpty(UserId))
            {
                throw new ArgumentException("UserId must be set.");
            }
            // This is the same path GetProfileCommand uses; the "q" parameter added below is what
            // makes it a search by name.
            uri.AppendFormat("users/{0}/achievements/profile", UserId);
        }
        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            if (string.IsNullOrEmpty(Name))
            {
                throw new ArgumentException("Name must be set.");
            }
            var paramList = new List<KeyValuePair<string, string>>();
            // Name "bob" yields a one-pair list holding q=bob.
            paramList.Add(new KeyValuePair<string, string>("q", Name));
            return paramList;
        }
        internal override Response<IGamificationProfile> HandleRawResponse(Response<JObject> rawResponse)
        {
            // The whole reply object is converted as a single item, not read from a named array.
            return this.ItemResponseHandler(rawResponse, ConversionDelegate);
        }
    }

}
