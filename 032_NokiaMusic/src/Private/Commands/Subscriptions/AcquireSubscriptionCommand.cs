/*
 * Buys a subscription offering for a user by POSTing a JSON body to users/{UserId}/subscriptions/.
 * AppendUriPath and BuildRequestBody each throw ArgumentException when their required id is empty,
 * before any request goes out. The payment-provider fields are written only when Platform is set.
 * The parsed reply is stamped with the caller's CurrentSubscriptionLength before it is returned.
 */
namespace Nokia.Music.Private.Commands.Subscriptions
{
    using System;
    using System.Net.Http;
    using Nokia.Music.Internal.Parsing;
    using Nokia.Music.Private.Types.Account;
    using Newtonsoft.Json.Linq;

    internal class AcquireSubscriptionCommand : Nokia.Music.Commands.JsonMusicClientCommand<Response<AcquireSubscriptionResponse>>
    {
        public string OfferingId { get; set; }

        /// <summary>
        /// Not sent to the service; HandleRawResponse copies it onto the parsed result as
        /// PreviousSubscriptionLength.
        /// </summary>
        public int CurrentSubscriptionLength { get; set; }

        /// <summary>
        /// For a purchase through a payment provider: the client's platform, whether the free
        /// trial is taken, the package and the network codes, and the purchase flow.
        /// </summary>
        public Nokia.Music.Types.Platform? Platform { get; set; }

        public bool FreeTrial { get; set; }

        public string PackageId { get; set; }

        public string Mcc { get; set; }

        public string Mnc { get; set; }

        public Nokia.Music.Private.Types.Payments.Flow? Flow { get; set; }

        /// <summary>
        /// Gets the method this uri content should be posted with.
        /// </summary>
        internal override HttpMethod HttpMethod { get { return HttpMethod.Post; } }

        internal override string ContentType
        {
            get { return "application/vnd.nokia.ent.acquiresubscription+json"; }
        }

        internal override void AppendUriPath(System.Text.StringBuilder uri)
        {
            if (String.IsNullOrEmpty(this.UserId))
            {
                throw new ArgumentException("UserId must be set.");
            }

            uri.AppendFormat("users/{0}/subscriptions/", this.UserId);
        }

        internal override string BuildRequestBody()
        {
            if (String.IsNullOrEmpty(this.OfferingId))
            {
                throw new ArgumentException("Offering Id must be set");
            }

            var body = new JObject();
            body.Add(new JProperty("type", "acquiresubscription"));
            body.Add(new JProperty(ParamId, this.OfferingId));
            
            // See AcquireSubscriptionByDeviceCommand for the DeviceId
            body.Add(new JProperty("paymentmodel", "device"));

            // With Platform null the body holds only type, the offering id and paymentmodel; the
            // six provider fields below are written together or not at all.
            if (this.Platform != null)
            {
                body.Add(new JProperty("platform", this.Platform.Value.ToString().ToLowerInvariant()));
                body.Add(new JProperty("freetrial", this.FreeTrial));
                body.Add(new JProperty("packageid", this.PackageId));
                body.Add(new JProperty("mcc", this.Mcc));
                body.Add(new JProperty("mnc", this.Mnc));
                // A null Flow falls back to Flow.Normal, so a body with a platform always carries
                // a flow: Platform set and Flow null gives "flow": "normal".
                body.Add(new JProperty("flow", (this.Flow ?? Nokia.Music.Private.Types.Payments.Flow.Normal).ToString().ToLowerInvariant()));
            }

            return body.ToString();
        }

        internal override Response<AcquireSubscriptionResponse> HandleRawResponse(Response<Newtonsoft.Json.Linq.JObject> rawResponse)
        {
            var response = this.ItemResponseHandler(rawResponse, AcquireSubscriptionResponse.FromDefaultJToken);

            // Guards against a response that carries no result; only a parsed
            // AcquireSubscriptionResponse receives the length.
            if (response.Result != null)
            {
                response.Result.PreviousSubscriptionLength = this.CurrentSubscriptionLength;
            }

            return response;
        }
    }
}
