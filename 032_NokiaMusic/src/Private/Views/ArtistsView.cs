/*
 * Describes the artist page view: the constructor registers one handler per response slot name,
 * and each handler turns that slot's JSON token into a typed property on this object. Slot lookups
 * ignore case. Most list slots are read from an "items" array, while the "Artist" and
 * "CreateRadio" slots each map to a single value. The artist is chosen by Name, Id or both, and
 * these are added to the request's query parameters.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Private.Internal;
using Nokia.Music.Private.Types;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Views
{
    public class ArtistsView : View
    {
        public ArtistsView()
        {
            // With the ordinal ignore-case comparer, a slot named "topsongs" or "TOPSONGS" still
            // reaches the TopSongs handler. The CreateRadio handler reads only the
            // "createRadioEnabled" boolean from its token.
            SlotParseMappings = new Dictionary<string, Action<JToken>>(StringComparer.OrdinalIgnoreCase) {
                { "TopSongs", token => TopSongs = ParseNamedList(token, Product.FromJTokenPrivate, "items")},
                { "TopSingles", token => TopSingles = ParseNamedList(token, Product.FromJTokenPrivate, "items")},
                { "TopAlbums", token => TopAlbums = ParseNamedList(token, Product.FromJTokenPrivate, "items")},
                { "SimilarArtists", token => SimilarArtists = ParseNamedList(token, Artist.FromJTokenPrivate, "items")},
                { "Artist", token => ArtistDetails = Artist.FromJTokenPrivate(token)},
                { "Tweets", token => Tweets = new ArrayJsonProcessor().ParseList<Tweet>(token, null, Tweet.FromJToken, null)},
                { "Gigs", token => Gigs = new NamedItemListJsonProcessor().ParseList<Private.Types.Gigs.Gig>(token, "items", Private.Types.Gigs.Gig.FromJToken, null)},
                { "CreateRadio", token => IsCreateRadioEnabled = token.Value<bool>("createRadioEnabled")},
                { "Mixes", token => Mixes = ParseNamedList(token, Mix.FromJTokenPrivate, "items") },
            };
        }

        public List<Product> TopSongs { get; set; }
        public List<Product> TopSingles { get; set; }
        public List<Product> TopAlbums { get; set; }
        public List<Artist> SimilarArtists { get; set; }
        public Artist ArtistDetails { get; set; }
        public List<Tweet> Tweets { get; set; }
        public List<Private.Types.Gigs.Gig> Gigs { get; set; }
        public int? Id { get; set; }
        public string Name { get; set; }
        public bool IsCreateRadioEnabled { get; set; }
        public List<Mix> Mixes { get; set; }
        internal override string ViewPath
        {
            get { return "artist"; }
        }

        /// <summary>
        /// Starts from the base parameters and appends each key only when its value is set, so a
        /// view with both Name and Id set sends both keys.
        /// </summary>
        internal override List<KeyValuePair<string, string>> CreateQueryParams()
        {
            var queryParams = base.CreateQueryParams();
            queryParams.AddIfNotNull("name", Name);
            queryParams.AddIfNotNull("id", Id);
            return queryParams;
        }
    }
}
