/*
 * Fetches first-use data for a device. The path is built from DeviceId, and the query string is
 * built from the mobile network codes, the platform and an opt-in caller-IP flag. Country code is
 * not required, and a blank territory is requested. The response handler turns a 200 into a parsed
 * Ftu. A 404 with a body becomes a built-in fallback Ftu. Every other outcome goes to the shared
 * error handler.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Internal;
using Nokia.Music.Private.Internal;
using Nokia.Music.Private.Types;
using Nokia.Music.Private.Types.FTU;
using Nokia.Music.Types;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace Nokia.Music.Private.Commands
{
    internal class GetDeviceFTUDataCommand : JsonMusicClientCommand<Response<Ftu>>
    {
        public string DeviceId { get; set; }

        public string Mcc { get; set; }

        public string Mnc { get; set; }

        public bool UseCallerIp { get; set; }

        public Platform Platform { get; set; }

        internal override bool RequiresCountryCode { get { return false; } }

        internal override bool UseBlankTerritory { get { return true; } }
        
        internal override void AppendUriPath(StringBuilder uri)
        {
            // DeviceId is not checked; null or empty formats as devices//ftu.
            uri.AppendFormat("devices/{0}/ftu", DeviceId);
        }

        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            var paramList = new List<KeyValuePair<string, string>>();
            paramList.AddIfNotNull("mnc", Mnc);
            paramList.AddIfNotNull("mcc", Mcc);
            // Platform is always sent, as the lower-cased enum name; mnc and mcc go through
            // AddIfNotNull.
            paramList.Add("platform", Platform.ToString().ToLowerInvariant());
            // A false flag maps to null rather than "false", so only true is passed on as a value.
            paramList.AddIfNotNull("usecallerip", UseCallerIp ? "true" : null);
            return paramList;
        }

        internal override Response<Ftu> HandleRawResponse(Response<JObject> rawResponse)
        {
            if (rawResponse.Succeeded)
            {
                // 200 parses the body. 404 with a body yields the fallback. A 404 with no body, or
                // any other success code, breaks out to the error handler below.
                switch (rawResponse.StatusCode)
                {
                    case System.Net.HttpStatusCode.OK:
                        return new Response<Ftu>(rawResponse.StatusCode, Ftu.FromJToken(rawResponse.Result), RequestId);
                    case System.Net.HttpStatusCode.NotFound:
                        if (rawResponse.Result != null)
                        {
                            // The fallback Ftu uses SigninExperienceEnum.NoStore with an empty
                            // dictionary and an empty string, so callers receive a usable object
                            // on 404.
                            return new Response<Ftu>(rawResponse.StatusCode, new Ftu(SigninExperienceEnum.NoStore, new Dictionary<string, string>(), string.Empty), RequestId);
                        }
                        break;
                }
            }
            return ItemErrorResponseHandler<Ftu>(rawResponse);
        }
    }
}
