using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Commands
{
    /// <summary>
    /// Asks for one item at a fixed path, e.g. "products/{id}/".
    /// </summary>
    internal sealed class CatalogueItemCommand<T> : JsonMusicClientCommand<Response<T>>
    {
        public CatalogueItemCommand(string path, JTokenConversionDelegate<T> converter)
        {
            this.Path = path;
            this.Converter = converter;
            this.QueryParams = new List<KeyValuePair<string, string>>();
        }

        internal string Path { get; private set; }

        internal JTokenConversionDelegate<T> Converter { get; private set; }

        internal List<KeyValuePair<string, string>> QueryParams { get; private set; }

        internal override bool RequiresCountryCode
        {
            get { return !this.Path.Contains(CatalogueListCommand<T>.UserPlaceholder); }
        }

        internal override void AppendUriPath(StringBuilder uri)
        {
            uri.Append(UserPath.Resolve(this.Path, this.UserId));
        }

        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            return this.QueryParams;
        }

        internal override Response<T> HandleRawResponse(Response<JObject> rawResponse)
        {
            return this.ItemResponseHandler(rawResponse, this.Converter);
        }
    }
}
