/*
 * Fetches artist name suggestions for a search term from the fixed suggestions/musicartist path.
 * The term goes in "q" and the page size in the max-items parameter. An empty term throws before
 * the parameters are built. Each entry of the standard items array becomes an Artist.
 */
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Types;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Nokia.Music.Private.Commands
{
    internal sealed class MusicArtistSuggestionsCommand : JsonMusicClientCommand<ListResponse<Artist>>
    {
        public string SearchTerm { get; set; }

        internal override void AppendUriPath(StringBuilder uri)
        {
            uri.AppendFormat("suggestions/musicartist");
        }

        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            // ArgumentNullException is thrown for an empty string as well as for null.
            if (String.IsNullOrEmpty(SearchTerm))
            {
                throw new ArgumentNullException("SearchTerm", "A search term must be supplied");
            }

            List<KeyValuePair<string, string>> queryParameters = new List<KeyValuePair<string, string>>();
            queryParameters.Add(new KeyValuePair<string, string>("q", SearchTerm));
            // ItemsPerPage is formatted with the invariant culture, so the count is written as
            // plain digits whatever the current culture is.
            queryParameters.Add(new KeyValuePair<string, string>(ParamMaxItems, ItemsPerPage.ToString(CultureInfo.InvariantCulture)));

            return queryParameters;
        }
        internal override ListResponse<Artist> HandleRawResponse(Response<JObject> rawResponse)
        {
            // Each items entry is mapped through Artist.FromJToken into a ListResponse.
            return this.ListItemResponseHandler(rawResponse, ArrayNameItems, Artist.FromJToken);
        }
    }
}
