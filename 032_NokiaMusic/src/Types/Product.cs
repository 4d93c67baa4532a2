using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Parsing;

namespace Nokia.Music.Types
{
    /// <summary>
    /// An album, single or track of the catalogue.
    /// </summary>
    public sealed class Product : MusicItem
    {
        public Product()
        {
            this.Genres = new Genre[0];
            this.Performers = new Artist[0];
            this.Tracks = new List<Product>();
        }

        public Category Category { get; set; }

        public Genre[] Genres { get; set; }

        public Artist[] Performers { get; set; }

        /// <summary>
        /// The actors of a video or spoken-word product; used as its artists when it has no
        /// performers.
        /// </summary>
        public Artist[] Actors { get; set; }

        /// <summary>
        /// The album a track is taken from.
        /// </summary>
        public Product TakenFrom { get; set; }

        public List<Product> Tracks { get; set; }

        public Price Price { get; set; }

        /// <summary>
        /// Length of a track in seconds, when known.
        /// </summary>
        public int? Duration { get; set; }

        /// <summary>
        /// Position of a track on its album, when known.
        /// </summary>
        public int? Sequence { get; set; }

        /// <summary>
        /// Number of tracks of an album, when known.
        /// </summary>
        public int? TrackCount { get; set; }

        /// <summary>
        /// Position of a track within the radio station (play session) it came from.
        /// </summary>
        public int StationTrackIndex { get; set; }

        public Uri Thumb120Uri { get; set; }

        /// <summary>
        /// The seller's line shown with a product offered for sale.
        /// </summary>
        public string SellerStatement { get; set; }

        public int PlayCount { get; set; }

        public DateTime? StreetReleaseDate { get; set; }

        public string Label { get; set; }

        public bool VariousArtists { get; set; }

        public bool ParentalAdvisory { get; set; }

        /// <summary>
        /// Where the standard quality stream of a track is played from (play sessions).
        /// </summary>
        public Uri StandardSource { get; set; }

        /// <summary>
        /// Where the high quality stream of a track is played from, when offered.
        /// </summary>
        public Uri HighQualitySource { get; set; }

        /// <summary>
        /// Name of the first performer, the way lists show a product's artist.
        /// </summary>
        public string ArtistName
        {
            get
            {
                var first = this.Performers == null ? null : this.Performers.FirstOrDefault();
                return first == null ? null : first.Name;
            }
        }

        public override bool Equals(object obj)
        {
            var other = obj as Product;
            return other != null && this.Id != null && this.Id == other.Id;
        }

        public override int GetHashCode()
        {
            return (this.Id ?? string.Empty).GetHashCode();
        }

        /// <summary>
        /// The product as the service reads it; minimalJson writes only id, name, category and
        /// performers, includeDetails adds thumbnails, genres, album and duration.
        /// </summary>
        /// <summary>
        /// The product with all its details, as stored and read back by FromJTokenPrivate.
        /// </summary>
        public JObject ToJToken()
        {
            return this.ToJToken(false, true);
        }

        internal JObject ToJToken(bool minimalJson, bool includeDetails)
        {
            var json = new JObject();
            this.WriteCommon(json, includeDetails && !minimalJson);
            json.Add("category", this.Category.ToString().ToLowerInvariant());
            if (this.Performers != null && this.Performers.Length > 0)
            {
                json.Add("creators", new JObject { { "performers", new JArray(this.Performers.Select(p => p.ToJToken())) } });
            }

            if (this.Actors != null && this.Actors.Length > 0)
            {
                var creators = json["creators"] as JObject ?? new JObject();
                creators["actors"] = new JArray(this.Actors.Select(a => a.ToJToken()));
                json["creators"] = creators;
            }

            if (!minimalJson && includeDetails)
            {
                if (this.Genres != null && this.Genres.Length > 0)
                {
                    json.Add("genres", new JArray(this.Genres.Select(g => g.ToJToken())));
                }

                if (this.TakenFrom != null)
                {
                    json.Add("takenfrom", this.TakenFrom.ToJToken(true, false));
                }

                if (this.Duration > 0)
                {
                    json.Add("duration", this.Duration.Value);
                }

                if (this.StationTrackIndex > 0)
                {
                    json.Add("stationtrackindex", this.StationTrackIndex);
                }
            }

            return json;
        }

        internal static Product FromJToken(JToken item, IMusicClientSettings settings)
        {
            if (item == null || item.Type != JTokenType.Object)
            {
                return null;
            }

            var product = new Product
            {
                Category = ParseCategory(item["category"]),
                Duration = item.Value<int?>("duration"),
                Sequence = item.Value<int?>("sequence"),
                TrackCount = item.Value<int?>("trackcount"),
                StationTrackIndex = item.Value<int?>("stationtrackindex") ?? 0,
                SellerStatement = item.Value<string>("sellerstatement"),
                PlayCount = item.Value<int?>("playcount") ?? 0,
                StreetReleaseDate = ParseHelper.ParseDate(item["streetreleasedate"]),
                Label = item.Value<string>("label"),
                VariousArtists = item.Value<bool?>("variousartists") ?? false,
                ParentalAdvisory = item.Value<bool?>("parentaladvisory") ?? false,
                Price = Price.FromJToken(item["price"])
            };
            product.ReadCommon(item);
            product.Thumb120Uri = ParseHelper.ParseUri(ParseHelper.GetString(item["thumbnails"], "120x120"));
            product.Genres = new ArrayJsonProcessor().ParseList(item["genres"], null, Genre.FromJToken, settings).ToArray();
            var creators = item["creators"];
            if (creators != null && creators.Type == JTokenType.Object)
            {
                product.Performers = new ArrayJsonProcessor().ParseList(creators["performers"], null, Artist.FromJTokenPerformer, settings).ToArray();
                product.Actors = new ArrayJsonProcessor().ParseList(creators["actors"], null, Artist.FromJTokenPerformer, settings).ToArray();
            }

            var sources = item["sources"];
            product.StandardSource = ParseHelper.ParseUri(ParseHelper.GetString(sources, "standard"));
            product.HighQualitySource = ParseHelper.ParseUri(ParseHelper.GetString(sources, "high"));
            product.TakenFrom = FromJToken(item["takenfrom"], settings);
            product.Tracks = new ArrayJsonProcessor().ParseList(item["tracks"], null, FromJToken, settings);
            return product;
        }

        /// <summary>
        /// A track known only by its catalogue id, as a radio stream names it.
        /// </summary>
        public static Product FromRadioMetadata(string id)
        {
            return new Product { Id = id, Category = Category.Track };
        }

        /// <summary>
        /// A track known only by its tags (a file of the user's own), for play history.
        /// </summary>
        public static Product FromTrackMetadata(string artistName, string name, TimeSpan duration, string genreName, string albumName)
        {
            var product = new Product
            {
                Name = name,
                Category = Category.Track,
                Duration = duration > TimeSpan.Zero ? (int)duration.TotalSeconds : (int?)null
            };
            if (!string.IsNullOrEmpty(artistName))
            {
                product.Performers = new[] { new Artist { Name = artistName } };
            }

            if (!string.IsNullOrEmpty(genreName))
            {
                product.Genres = new[] { new Genre(null, genreName) };
            }

            if (!string.IsNullOrEmpty(albumName))
            {
                product.TakenFrom = new Product { Name = albumName, Category = Category.Album, Performers = product.Performers };
            }

            return product;
        }

        /// <summary>
        /// The private API writes products the same way.
        /// </summary>
        public static Product FromJTokenPrivate(JToken item, IMusicClientSettings settings = null)
        {
            return FromJToken(item, settings);
        }

        /// <summary>
        /// The category is written as a name ("album") or as {"id": "Album"}.
        /// </summary>
        private static Category ParseCategory(JToken token)
        {
            if (token == null)
            {
                return Category.Unknown;
            }

            var name = token.Type == JTokenType.Object ? token.Value<string>("id") : token.ToString();
            return ParseHelper.ParseEnumOrDefault(name, Category.Unknown);
        }
    }
}
