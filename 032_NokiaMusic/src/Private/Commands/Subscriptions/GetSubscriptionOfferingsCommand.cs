/*
 * Fetches the subscription offerings on sale from the subscriptions/ path, with no user in the
 * URI. The query is built from the network codes, the free-trial filter and the subscription type.
 * A 200 reply is parsed into a PremiumOfferings, and a 404 reply with a body is treated as an
 * empty PremiumOfferings rather than an error.
 */
namespace Nokia.Music.Private.Commands.Subscriptions
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using Nokia.Music.Private.Types.Account;
    using Newtonsoft.Json.Linq;

    internal class GetSubscriptionOfferingsCommand : Nokia.Music.Commands.JsonMusicClientCommand<Response<PremiumOfferings>>
    {
        public string Mnc { get; set; }

        public string Mcc { get; set; }

        public bool FreeTrialsOnly { get; set; }

        public SubscriptionType Type { get; set; }
        
        internal override void AppendUriPath(System.Text.StringBuilder uri)
        {
            uri.AppendFormat("subscriptions/");
        }

        internal override System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> BuildQueryStringParams()
        {
            var parms = new List<KeyValuePair<string, string>>{ };

            // Network codes go out only as a pair: Mcc set with an empty Mnc sends neither of
            // them.
            if (!String.IsNullOrEmpty(this.Mnc) && !String.IsNullOrEmpty(this.Mcc))
            {
                parms.Add(new KeyValuePair<string, string>("mcc", this.Mcc));
                parms.Add(new KeyValuePair<string, string>("mnc", this.Mnc));
            }

            // Only a true filter is sent, as freetrialsonly=true; false is left off rather than
            // sent.
            if (this.FreeTrialsOnly)
            {
                parms.Add(new KeyValuePair<string, string>("freetrialsonly", this.FreeTrialsOnly.ToString().ToLowerInvariant()));
            }

            // Type is always sent, as its lower-cased enum name.
            parms.Add(new KeyValuePair<string, string>("type", this.Type.ToString().ToLowerInvariant()));

            return parms;
        }

        internal override Response<PremiumOfferings> HandleRawResponse(Response<Newtonsoft.Json.Linq.JObject> rawResponse)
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
                                return new Response<PremiumOfferings>(rawResponse.StatusCode, null, PremiumOfferings.FromJToken(rawResponse.Result), this.RequestId);
                            }
                            break;
                        // A 404 becomes a success carrying an empty PremiumOfferings, provided a
                        // body came back; unlike the 200 case, the content type is not checked.
                        case HttpStatusCode.NotFound:
                            if (rawResponse.Result != null)
                            {
                                return new Response<PremiumOfferings>(rawResponse.StatusCode, new PremiumOfferings(), this.RequestId);
                            }

                            break;
                    }
                }
            }

            return this.ItemErrorResponseHandler(rawResponse);
        }
    }
}
