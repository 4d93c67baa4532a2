using System;
using System.Text;
using Nokia.Music.Commands;
using Nokia.Music.Private.Types.Acquire;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Commands.Acquire
{
    /// <summary>
    /// The command to get information about store links.
    /// </summary>
    internal sealed class GetProductStoreLinksCommand : JsonMusicClientCommand<ListResponse<ProductStoreLink>>
    {
        /// <summary>
        /// A constant that defines the array name for the results
        /// </summary>
        private const string ArrayNameResults = "links";

        /// <summary>
        /// Gets the format of the uri. i.e. Json, xml.
        /// </summary>
        internal override string ContentType
        {
            // A vendor media type, not plain JSON, is requested for this call.
            get { return "application/vnd.garvato.links+json"; }
        }

        /// <summary>
        /// Gets or sets the platform.
        /// </summary>
        public ProductStoreLinkPlatform Platform { get; set; }

        /// <summary>
        /// Gets or sets the product id.
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// Method used to append Uri path
        /// </summary>
        /// <param name="uri">Uri to be appended.</param>
        internal override void AppendUriPath(StringBuilder uri)
        {
            // Checked before the path is built, so a null or empty id throws here instead of
            // producing "products//links/...".
            if (String.IsNullOrEmpty(this.ProductId))
            {
                throw new ArgumentNullException("ProductId");
            }

            // The platform enum name is lowercased into the path, e.g.
            // products/123/links/android/.
            uri.AppendFormat("products/{0}/links/{1}/", this.ProductId, this.Platform.ToString().ToLowerInvariant());
        }

        /// <summary>
        /// Processes the jsonObject response and casts data to strongly typed object,
        /// which is then returned to subscriber as response.Data.
        /// </summary>
        /// <param name="rawResponse">Json response</param>
        /// <returns>Strongly type object, populated by appropriate data extracted from jsonObject.</returns>
        internal override ListResponse<ProductStoreLink> HandleRawResponse(Response<JObject> rawResponse)
        {
            // The links are read from the array named "links" in the response body.
            return this.ListItemResponseHandler(rawResponse, ArrayNameResults, this.ExtractProductLinkFromJToken);
        }

        /// <summary>
        /// Extracts a ProductSoreLink object from a JToken.
        /// </summary>
        /// <param name="item">JToken item.</param>
        /// <param name="settings">Music client settings.</param>
        /// <returns>ProductStoreLink object.</returns>
        private ProductStoreLink ExtractProductLinkFromJToken(JToken item, Nokia.Music.Internal.IMusicClientSettings settings)
        {
            // Only href and rel are read; other fields on each link are ignored.
            return new ProductStoreLink
            {
                Href = item.Value<string>("href"),
                Rel = item.Value<string>("rel")
            };
        }
    }
}
