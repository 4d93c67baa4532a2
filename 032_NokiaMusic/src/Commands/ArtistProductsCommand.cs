using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json.Linq;
using Nokia.Music.Types;

namespace Nokia.Music.Commands
{
    /// <summary>
    /// Lists an artist's products, optionally of some categories, ordered as asked.
    /// </summary>
    internal sealed class ArtistProductsCommand : JsonMusicClientCommand<ListResponse<Product>>
    {
        public string ArtistId { get; set; }

        public Category? Category { get; set; }

        public OrderBy? OrderBy { get; set; }

        public SortOrder? SortOrder { get; set; }

        internal override void AppendUriPath(StringBuilder uri)
        {
            if (string.IsNullOrEmpty(this.ArtistId))
            {
                throw new ArgumentNullException("ArtistId", "An artist id must be supplied");
            }

            uri.AppendFormat("creators/{0}/products/", Uri.EscapeDataString(this.ArtistId));
        }

        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            SearchCommand<Product>.AddCategories(queryParams, this.Category);
            SearchCommand<Product>.AddOrdering(queryParams, this.OrderBy, this.SortOrder);
            queryParams.AddRange(this.GetPagingParams());
            return queryParams;
        }

        internal override ListResponse<Product> HandleRawResponse(Response<JObject> rawResponse)
        {
            return this.ListItemResponseHandler(rawResponse, this.ArrayNameItems, Product.FromJToken);
        }
    }
}
