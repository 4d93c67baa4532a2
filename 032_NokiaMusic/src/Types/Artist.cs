using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Parsing;

namespace Nokia.Music.Types
{
    /// <summary>
    /// A performer in the catalogue.
    /// </summary>
    public sealed class Artist : MusicItem
    {
        public Artist()
        {
            this.Genres = new Genre[0];
        }

        public string Country { get; set; }

        public Genre[] Genres { get; set; }

        /// <summary>
        /// Where the artist comes from, when known.
        /// </summary>
        public Location Origin { get; set; }

        public string Description { get; set; }

        public string WikipediaUrl { get; set; }

        /// <summary>
        /// The artist's biography text, when the service has one.
        /// </summary>
        public string Biography { get; set; }

        /// <summary>
        /// The wide (panorama) pictures of the artist, in the service's order.
        /// </summary>
        public List<Uri> PanoramaImageUriList { get; set; }

        /// <summary>
        /// How often the user played the artist, in user charts.
        /// </summary>
        public int PlayCount { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as Artist;
            if (other == null)
            {
                return false;
            }

            return this.Id != null ? this.Id == other.Id : this.Name == other.Name;
        }

        public override int GetHashCode()
        {
            return (this.Id ?? this.Name ?? string.Empty).GetHashCode();
        }

        internal JObject ToJToken()
        {
            var json = new JObject();
            this.WriteCommon(json, false);
            return json;
        }

        /// <summary>
        /// Reads an artist of the public API; a missing token gives null.
        /// </summary>
        internal static Artist FromJToken(JToken item, IMusicClientSettings settings)
        {
            if (item == null || item.Type != JTokenType.Object)
            {
                return null;
            }

            var artist = new Artist
            {
                Country = item.Value<string>("country"),
                Description = item.Value<string>("description"),
                WikipediaUrl = item.Value<string>("wikipediaurl"),
                Biography = item.Value<string>("biography"),
                PlayCount = item.Value<int?>("playcount") ?? 0
            };
            artist.ReadCommon(item);
            var panoramas = item["panoramaimages"] as JArray;
            artist.PanoramaImageUriList = panoramas == null ? new List<Uri>() : panoramas.Select(u => ParseHelper.ParseUri(u.Type == JTokenType.Object ? u.Value<string>("uri") : u.Value<string>())).Where(u => u != null).ToList();
            artist.Genres = new ArrayJsonProcessor().ParseList(item["genres"], null, Genre.FromJToken, settings).ToArray();
            var origin = item["origin"];
            if (origin != null && origin.Type == JTokenType.Object)
            {
                artist.Origin = Location.FromJToken(origin["location"]);
            }

            return artist;
        }

        /// <summary>
        /// The private API writes artists the same way.
        /// </summary>
        public static Artist FromJTokenPrivate(JToken item, IMusicClientSettings settings = null)
        {
            return FromJToken(item, settings);
        }

        /// <summary>
        /// A performer entry of a product or gig: only id, name and thumbnails are given.
        /// </summary>
        internal static Artist FromJTokenPerformer(JToken item, IMusicClientSettings settings)
        {
            if (item == null || item.Type != JTokenType.Object)
            {
                return null;
            }

            var artist = new Artist();
            artist.ReadCommon(item);
            return artist;
        }
    }
}
