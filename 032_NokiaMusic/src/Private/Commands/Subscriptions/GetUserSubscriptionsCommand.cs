/*
 * Lists a user's subscriptions from users/{UserId}/subscriptions/, optionally narrowed to one
 * device by a deviceid query parameter. AllTerritories is handed to the base command through
 * UseBlankTerritory rather than sent as a parameter. A 200 reply is parsed with the client
 * settings, and a 404 reply yields an empty SubscriptionResponse; both require a valid content
 * type.
 */
namespace Nokia.Music.Private.Commands.Subscriptions
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using Nokia.Music.Private.Types.Account;
    using Newtonsoft.Json.Linq;

    internal sealed class GetUserSubscriptionsCommand : Nokia.Music.Commands.JsonMusicClientCommand<Response<SubscriptionResponse>>
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance global trials only.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance global trials only; otherwise, <c>false</c>.
        /// </value>
        public bool AllTerritories { get; set; }

        public string DeviceId { get; set; }

        /// <summary>
        /// Gets a value indicating whether [use blank territory].
        /// </summary>
        internal override bool UseBlankTerritory
        {
            get
            {
                // Returns AllTerritories as is, so setting that flag is the only way to switch
                // this override on.
                return this.AllTerritories;
            }
        }

        internal override void AppendUriPath(System.Text.StringBuilder uri)
        {
            if (string.IsNullOrEmpty(this.UserId))
            {
                throw new ArgumentException("UserId must be set.");
            }

            uri.AppendFormat("users/{0}/subscriptions/", this.UserId);
        }

        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            // With no DeviceId the method returns null, not an empty list; with one it returns the
            // single pair deviceid=DeviceId.
            if (!String.IsNullOrEmpty(DeviceId))
            {
                return new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>("deviceid", this.DeviceId)
                };
            }

            return null;
        }

        internal override Response<SubscriptionResponse> HandleRawResponse(Response<Newtonsoft.Json.Linq.JObject> rawResponse)
        {
            if (rawResponse.Succeeded)
            {
                if (rawResponse.StatusCode.HasValue)
                {
                    switch (rawResponse.StatusCode.Value)
                    {
                        case HttpStatusCode.OK:
                            if (this.IsValidContentType(rawResponse))
                            {
                                // The parser is given this command's ClientSettings along with the
                                // JSON body.
                                return new Response<SubscriptionResponse>(rawResponse.StatusCode, SubscriptionResponse.FromJToken(rawResponse.Result, this.ClientSettings), this.RequestId);
                            }
                            break;
                        // A 404 with the expected content type is reported as success with an
                        // empty SubscriptionResponse; a 404 with any other content type falls
                        // through to the error handler.
                        case HttpStatusCode.NotFound:
                            if (this.IsValidContentType(rawResponse))
                            {
                                return new Response<SubscriptionResponse>(rawResponse.StatusCode, new SubscriptionResponse(), this.RequestId);
                            }
                            break;
                    }
                }
            }

            return this.ItemErrorResponseHandler(rawResponse);
        }
    }
}
