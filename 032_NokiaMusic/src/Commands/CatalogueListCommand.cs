using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Commands
{
    /// <summary>
    /// Asks for one page of a list at a fixed path, e.g. "genres/" or "creators/{id}/similar/".
    /// A path holding "{user}" is under the signed-in user's own path.
    /// </summary>
    internal sealed class CatalogueListCommand<T> : JsonMusicClientCommand<ListResponse<T>>
    {
        internal const string UserPlaceholder = "{user}";

        public CatalogueListCommand(string path, JTokenConversionDelegate<T> converter)
        {
            this.Path = path;
            this.Converter = converter;
            this.UsePaging = true;
            this.ItemsName = "items";
            this.QueryParams = new List<KeyValuePair<string, string>>();
            this.NeedsCountryCode = true;
        }

        internal string Path { get; private set; }

        internal JTokenConversionDelegate<T> Converter { get; private set; }

        internal bool UsePaging { get; set; }

        internal string ItemsName { get; set; }

        internal bool NeedsCountryCode { get; set; }

        /// <summary>
        /// The parameters of this call, sent before the paging ones.
        /// </summary>
        internal List<KeyValuePair<string, string>> QueryParams { get; private set; }

        internal override bool RequiresCountryCode
        {
            get { return this.NeedsCountryCode && !this.Path.Contains(UserPlaceholder); }
        }

        internal override void AppendUriPath(StringBuilder uri)
        {
            uri.Append(UserPath.Resolve(this.Path, this.UserId));
        }

        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            var queryParams = new List<KeyValuePair<string, string>>(this.QueryParams);
            if (this.UsePaging)
            {
                queryParams.AddRange(this.GetPagingParams());
            }

            return queryParams;
        }

        internal override ListResponse<T> HandleRawResponse(Response<JObject> rawResponse)
        {
            return this.ListItemResponseHandler(rawResponse, this.ItemsName, this.Converter);
        }
    }
}
