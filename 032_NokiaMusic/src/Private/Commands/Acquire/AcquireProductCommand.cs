using System;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Service.Media.Types.Purchase;

namespace Nokia.Music.Private.Commands.Acquire
{
    /// <summary>
    /// Acquires a product (track or album) for the user. The service answers 200 with the content
    /// links when nothing is to pay, or 202 Accepted with the payment product id (opeId) when the
    /// product must be paid through the payment service first.
    /// </summary>
    internal sealed class AcquireProductCommand : JsonMusicClientCommand<Response<AcquireProductResponse>>
    {
        public string ProductId { get; set; }

        public string PaymentModel { get; set; }

        public string Usage { get; set; }

        public string Imei { get; set; }

        public string AffiliateId { get; set; }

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
            uri.Append(UserPath.Resolve("users/{user}/purchases/", this.UserId));
        }

        internal override string BuildRequestBody()
        {
            if (string.IsNullOrEmpty(this.ProductId))
            {
                throw new ArgumentNullException("ProductId", "A product id must be supplied");
            }

            var body = new JObject { { "type", "acquire" }, { "productid", this.ProductId } };
            AddIfSet(body, "paymentmodel", this.PaymentModel);
            AddIfSet(body, "usage", this.Usage);
            AddIfSet(body, "imei", this.Imei);
            AddIfSet(body, "affiliateid", this.AffiliateId);
            return body.ToString(Newtonsoft.Json.Formatting.None);
        }

        internal override Response<AcquireProductResponse> HandleRawResponse(Response<JObject> rawResponse)
        {
            return this.ItemResponseHandler(rawResponse, (token, settings) => AcquireProductResponse.Parse((JObject)token));
        }

        private static void AddIfSet(JObject body, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                body.Add(name, value);
            }
        }
    }
}
