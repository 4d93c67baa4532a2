using System;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Private.Types.Payments;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Commands.Payments
{
    /// <summary>
    /// Starts paying for an acquired subscription package through a payment provider; the
    /// answer carries the transaction id and the parameters the provider's billing needs.
    /// </summary>
    internal sealed class StartPaymentCommand : JsonMusicClientCommand<Response<StartPaymentResponse>>
    {
        public string OfferingId { get; set; }

        public Platform Platform { get; set; }

        public string Mnc { get; set; }

        public string Mcc { get; set; }

        public ProviderId ProviderId { get; set; }

        public string Hash { get; set; }

        public string ClientRequestId { get; set; }

        public string PackageId { get; set; }

        public bool IsMobileDataConnection { get; set; }

        public string Manufacturer { get; set; }

        internal override HttpMethod HttpMethod
        {
            get { return HttpMethod.Post; }
        }

        internal override string ContentType
        {
            get { return ContentTypeJson; }
        }

        internal override bool RequiresCountryCode
        {
            get { return false; }
        }

        internal override void AppendUriPath(StringBuilder uri)
        {
            uri.Append(UserPath.Resolve("users/{user}/payments/", this.UserId));
        }

        internal override string BuildRequestBody()
        {
            if (string.IsNullOrEmpty(this.OfferingId))
            {
                throw new ArgumentException("Offering Id must be set");
            }

            var body = new JObject
            {
                { "type", "startpayment" },
                { "offeringid", this.OfferingId },
                { "packageid", this.PackageId },
                { "provider", this.ProviderId.ToString().ToLowerInvariant() },
                { "platform", this.Platform.ToString().ToLowerInvariant() },
                { "hash", this.Hash },
                { "requestid", this.ClientRequestId },
                { "mcc", this.Mcc },
                { "mnc", this.Mnc },
                { "mobiledata", this.IsMobileDataConnection },
                { "manufacturer", this.Manufacturer }
            };
            return body.ToString(Newtonsoft.Json.Formatting.None);
        }

        internal override Response<StartPaymentResponse> HandleRawResponse(Response<JObject> rawResponse)
        {
            return this.ItemResponseHandler(rawResponse, (token, settings) => StartPaymentResponse.FromJToken(token));
        }
    }
}
