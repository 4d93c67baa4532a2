/*
 * Parses a genre's top tracks and top collections, and sends the Genre string as a query parameter
 * to choose the genre.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Private.Internal;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Views
{
    public class GenreView : View
    {
        public GenreView()
        {
            // Unlike most views, these lists are not read from "items": tracks come from the
            // "musictracklist" key and collections from the "musiccollectionlist" key.
            SlotParseMappings = new Dictionary<string, Action<JToken>>(StringComparer.OrdinalIgnoreCase) {
                { "TopTracks", token => TopTracksForGenre = ParseNamedList(token, Product.FromJTokenPrivate, "musictracklist")},
                { "TopCollections", token => TopCollectionsForGenre = ParseNamedList(token, Product.FromJTokenPrivate, "musiccollectionlist")},
            };
        }

        public List<Product> TopTracksForGenre { get; set; }
        public List<Product> TopCollectionsForGenre { get; set; }
        public string Genre { get; set; }

        internal override string ViewPath
        {
            get { return "genre"; }
        }

        /// <summary>
        /// When Genre is null, no "genre" key is sent and the request carries only the base
        /// parameters.
        /// </summary>
        internal override List<KeyValuePair<string, string>> CreateQueryParams()
        {
            var queryParams = base.CreateQueryParams();
            queryParams.AddIfNotNull("genre", Genre);
            return queryParams;
        }
    }
}
