using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Nokia.Music.Private.Internal;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Views
{
    /// <summary>
    /// The premium artist page: the artist, their top songs and their most recent albums.
    /// </summary>
    public class PremiumArtistView : View
    {
        public PremiumArtistView()
        {
            SlotParseMappings = new Dictionary<string, Action<JToken>>(StringComparer.OrdinalIgnoreCase)
            {
                { "Artist", token => ArtistDetails = Artist.FromJTokenPrivate(token) },
                { "TopSongs", token => TopSongs = ParseNamedList(token, Product.FromJTokenPrivate, "items") },
                { "RecentCollections", token => RecentCollections = ParseNamedList(token, Product.FromJTokenPrivate, "items") },
            };
        }

        public Artist ArtistDetails { get; set; }

        public List<Product> TopSongs { get; set; }

        public List<Product> RecentCollections { get; set; }

        public int? Id { get; set; }

        public string Name { get; set; }

        internal override string ViewPath
        {
            get { return "premiumartist"; }
        }

        internal override List<KeyValuePair<string, string>> CreateQueryParams()
        {
            var queryParams = base.CreateQueryParams();
            queryParams.AddIfNotNull("name", Name);
            queryParams.AddIfNotNull("id", Id);
            return queryParams;
        }
    }
}
