namespace Nokia.Service.Media.Types.Purchase
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Represents an album/track information.
    /// </summary>
    public class AcquireProductResponse
    {
        /// <summary>
        /// Gets a list of content links from the payment provider.
        /// </summary>
        public IList<ContentLink> ContentLinks { get; private set; }

        /// <summary>
        /// Gets the available credit balance.
        /// </summary>
        public float? CreditBalance { get; private set; }

        /// <summary>
        /// Gets the OPE unique identifier.
        /// </summary>
        /// <value>
        /// The ope identifier.
        /// </value>
        public string Id { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the payment is done using OPE.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the payment is done using OPE.; otherwise, <c>false</c>.
        /// </value>
        public bool OpePaymentRequired
        {
            // OPE payment counts as required only when Parse stored an OPE id, which happens only
            // when the response has no content links.
            get { return !string.IsNullOrEmpty(this.PaymentProductId); }
        }

        /// <summary>
        /// Gets the payment model for in app purchase.
        /// </summary>
        /// <value>
        /// The payment model.
        /// </value>
        public string PaymentModel { get; private set; }

        /// <summary>
        /// Gets the ope provider product id.
        /// </summary>
        /// <value>
        /// The ope provider product id.
        /// </value>
        public string PaymentProductId { get; protected set; }

        /// <summary>
        /// Creates a new response object based on the Json payload.
        /// </summary>
        /// <param name="response">The Json response.</param>
        /// <returns>Returns a new instance of <see cref="AcquireProductResponse"/> class.</returns>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Nested generic types is acceptable in Json conversions.")]
        public static AcquireProductResponse Parse(JObject response)
        {
            // A missing creditRemaining stays null instead of becoming zero, so "unknown" and "no
            // credit" differ.
            AcquireProductResponse payments = new AcquireProductResponse
            {
                Id = response.Value<string>("id"),
                CreditBalance = response.Value<float?>("creditRemaining"),
            };

            string openPaymentId = response.Value<string>("opeId");
            var license = response.Value<JToken>("license");
            string licenseString = null;

            if (license != null)
            {
                // The top-level license value later replaces any per-link "License" header value.
                licenseString = license.Value<string>("value");
            }

            // The links may arrive under "items" or "contentLink"; "items" is preferred when both
            // are present.
            JArray contentLinksArray = response.Value<JArray>("items");
            if (contentLinksArray == null)
            {
                contentLinksArray = response.Value<JArray>("contentLink");
            }

            // Links and OPE payment data exclude each other: if any links are present, opeId and
            // paymentModel are ignored. With neither, ContentLinks stays null.
            if (contentLinksArray != null && contentLinksArray.Count > 0)
            {
                List<ContentLink> parsedLinks = new List<ContentLink>();
                foreach (JToken link in contentLinksArray)
                {
                    var headers = CreateHeaderList(link, licenseString);

                    ContentLink item = new ContentLink
                    {
                        Id = link.Value<string>("id"),
                        Type = link.Value<string>("type"),
                        Uri = link.Value<string>("uri"),
                        Headers = headers
                    };

                    parsedLinks.Add(item);
                }

                payments.ContentLinks = parsedLinks;
            }
            else if (openPaymentId != null)
            {
                payments.PaymentProductId = openPaymentId;
                payments.PaymentModel = response.Value<string>("paymentModel");
            }
            return payments;
        }

        /// <summary>
        /// Builds the HTTP headers that go with a content link, swapping in the shared license
        /// where one exists.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Nested generic types is acceptable in Json conversions.")]
        private static IDictionary<string, string> CreateHeaderList(JToken link, string license)
        {
            var headers = new Dictionary<string, string>();
            var linkHeaders = link.Value<JArray>("headers");
            if (linkHeaders != null)
            {
                foreach (JToken header in linkHeaders)
                {
                    var headerName = header.Value<string>("name");
                    var headerValue = header.Value<string>("value");

                    // The match is case-sensitive, so a header named "license" keeps its own
                    // value.
                    if (headerName == "License" && license != null)
                    {
                        headerValue = license; // if this is a license, use the license from "license" token
                    }

                    // Dictionary.Add throws on a repeated header name and on a null name, so
                    // duplicate or nameless headers fail the whole parse.
                    headers.Add(headerName, headerValue);
                }
            }

            return headers;
        }
    }
}
