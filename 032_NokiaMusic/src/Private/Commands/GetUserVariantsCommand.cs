/*
 * Fetches the variant settings for the current user, optionally narrowed by device id, as a list
 * of string key/value pairs. A 200 reply is flattened from its "variants" object into pairs. A 404
 * is turned into an empty list with the 404 status rather than an error. Any other outcome is
 * passed to the shared error handler. ParseJToken also yields an empty list when the body or its
 * "variants" key is absent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Private.Internal;

namespace Nokia.Music.Private.Commands
{
    internal class GetUserVariantsCommand : JsonMusicClientCommand<Response<List<KeyValuePair<string, string>>>>
    {
        public string DeviceId { get; set; }

        internal override bool RequiresCountryCode { get { return false; } }

        internal override void AppendUriPath(StringBuilder uri)
        {
            // UserId is not checked; null formats as users//variants.
            uri.AppendFormat("users/{0}/variants", UserId);
        }

        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            var paramList = new List<KeyValuePair<string, string>>();
            // deviceid is sent through AddIfNotNull, so the query string may hold no parameters at
            // all.
            paramList.AddIfNotNull("deviceid", DeviceId);
            return paramList;
        }

        internal override Response<List<KeyValuePair<string, string>>> HandleRawResponse(Response<JObject> rawResponse)
        {
            if (rawResponse.Succeeded)
            {
                List<KeyValuePair<string, string>> variants;

                // Only 200 and 404 are handled here; any other success code falls through to the
                // error handler.
                switch (rawResponse.StatusCode)
                {
                    case HttpStatusCode.OK:
                        variants = ParseJToken(rawResponse.Result);
                        return new Response<List<KeyValuePair<string, string>>>(rawResponse.StatusCode, variants, RequestId);
                    case HttpStatusCode.NotFound:
                        // A 404 is reported as a Response carrying an empty list, so callers can
                        // treat "no variants" like an empty result.
                        return new Response<List<KeyValuePair<string, string>>>(rawResponse.StatusCode, new List<KeyValuePair<string, string>>(), RequestId);
                }
            }

            return ItemErrorResponseHandler<List<KeyValuePair<string, string>>>(rawResponse);
        }

        /// <summary>
        /// Starts from an empty list and replaces it only when both the token and its "variants"
        /// key exist; {"variants":{"a":"1","b":"2"}} gives pairs a=1 and b=2.
        /// </summary>
        private static List<KeyValuePair<string, string>> ParseJToken(JObject token)
        {
            List<KeyValuePair<string, string>> variantsList = new List<KeyValuePair<string, string>>();
            if (null != token)
            {
                JToken variantsToken = token.SelectToken("variants");
                if (null != variantsToken)
                {
                    // The variants object is read as a string-to-string dictionary and then turned
                    // into pairs; pair order follows the dictionary's enumeration.
                    var variants = JsonConvert.DeserializeObject<Dictionary<string, string>>(variantsToken.ToString());
                    variantsList = variants.ToList();
                }
            }

            return variantsList;
        }
    }
}
