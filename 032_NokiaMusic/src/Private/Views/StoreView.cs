/*
 * Parses the store front page: featured collections, top tracks and top collections as product
 * lists, plus a flat genre array. No query parameters are added beyond those from the base view.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Views
{
    public class StoreView : View
    {
        public StoreView()
        {
            // FeaturedCollections and TopCollections both read a "musiccollectionlist" key from
            // their own slots. The Genres slot is parsed as a plain array with no named list key.
            SlotParseMappings = new Dictionary<string, Action<JToken>>(StringComparer.OrdinalIgnoreCase) {
                { "FeaturedCollections", token => FeaturedCollections = ParseNamedList(token, Product.FromJTokenPrivate, "musiccollectionlist")},
                { "TopTracks", token => TopTracks = ParseNamedList(token, Product.FromJTokenPrivate, "musictracklist")},
                { "TopCollections", token => TopCollections = ParseNamedList(token, Product.FromJTokenPrivate, "musiccollectionlist")},
                { "Genres", token => Genres = new ArrayJsonProcessor().ParseList<Genre>(token, null, Genre.FromJToken, null)},
            };
        }

        public List<Product> FeaturedCollections { get; set; }
        public List<Product> TopTracks { get; set; }
        public List<Product> TopCollections { get; set; }
        public List<Genre> Genres { get; set; }

        internal override string ViewPath
        {
            get { return "store"; }
        }
    }
}
