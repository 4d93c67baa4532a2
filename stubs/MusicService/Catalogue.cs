// Stand-in for the music service: its catalogue, read from the catalogue.json it ships.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace MusicService
{
    /// <summary>
    /// The invented catalogue (genres, artists, albums and their tracks, mixes, mix groups, gigs,
    /// lyrics, offerings, users) and the JSON the service writes for each kind of item.
    /// </summary>
    public sealed class Catalogue
    {
        private readonly JObject _data;
        private readonly Func<string> _baseAddress;

        public Catalogue(JObject data, Func<string> baseAddress)
        {
            this._data = data;
            this._baseAddress = baseAddress;
            this.Tracks = new List<JObject>();
            foreach (JObject album in this.Albums)
            {
                var sequence = 1;
                foreach (JObject track in (JArray)album["tracks"])
                {
                    track["album"] = album["id"];
                    track["artist"] = album["artist"];
                    track["genre"] = album["genre"];
                    track["released"] = album["released"];
                    track["sequence"] = sequence++;
                    this.Tracks.Add(track);
                }
            }
        }

        /// <summary>An address on this stand-in (its base address followed by the path).</summary>
        public string Address(string path)
        {
            return this._baseAddress() + path;
        }

        public static Catalogue Load(Func<string> baseAddress)
        {
            using (var stream = typeof(Catalogue).Assembly.GetManifestResourceStream("MusicService.catalogue.json"))
            using (var reader = new StreamReader(stream))
            {
                return new Catalogue(JObject.Parse(reader.ReadToEnd()), baseAddress);
            }
        }

        public JObject Data
        {
            get { return this._data; }
        }

        public IEnumerable<string> Territories
        {
            get { return this._data["territories"].Values<string>(); }
        }

        public IEnumerable<JObject> Genres
        {
            get { return this._data["genres"].Cast<JObject>(); }
        }

        public IEnumerable<JObject> Languages
        {
            get { return this._data["languages"].Cast<JObject>(); }
        }

        public IEnumerable<JObject> Artists
        {
            get { return this._data["artists"].Cast<JObject>(); }
        }

        public IEnumerable<JObject> Albums
        {
            get { return this._data["albums"].Cast<JObject>(); }
        }

        public List<JObject> Tracks { get; private set; }

        public IEnumerable<JObject> Mixes
        {
            get { return this._data["mixes"].Cast<JObject>(); }
        }

        public IEnumerable<JObject> MixGroups
        {
            get { return this._data["mixgroups"].Cast<JObject>(); }
        }

        public IEnumerable<JObject> Gigs
        {
            get { return this._data["gigs"].Cast<JObject>(); }
        }

        public JObject Find(IEnumerable<JObject> items, string id)
        {
            return items.FirstOrDefault(i => string.Equals((string)i["id"], id, StringComparison.OrdinalIgnoreCase));
        }

        public JObject FindArtistByName(string name)
        {
            return this.Artists.FirstOrDefault(a => string.Equals((string)a["name"], name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// An album, single or track by id.
        /// </summary>
        public JObject FindProduct(string id)
        {
            return this.Find(this.Albums, id) ?? this.Find(this.Tracks, id);
        }

        public IEnumerable<JObject> TracksOf(string artistId)
        {
            return this.Tracks.Where(t => (string)t["artist"] == artistId);
        }

        public IEnumerable<string> GenresOf(JObject artist)
        {
            return artist["genres"].Values<string>();
        }

        /// <summary>
        /// Adds to a session's tracks up to the count asked for, none twice: the session's artists' other tracks
        /// first, then those of the artists sharing a genre with them, then those of the other artists, the
        /// artists of each taking turns.
        /// </summary>
        public void FillFromSimilarArtists(List<JObject> tracks, int count)
        {
            var seedArtists = tracks.Select(t => (string)t["artist"]).Distinct().ToList();
            var genres = this.Artists.Where(a => seedArtists.Contains((string)a["id"])).SelectMany(this.GenresOf).ToList();
            var others = this.Artists.Where(a => !seedArtists.Contains((string)a["id"])).ToList();
            var similar = others.Where(a => this.GenresOf(a).Intersect(genres).Any()).ToList();
            foreach (var artists in new[] { this.Artists.Except(others).ToList(), similar, others.Except(similar).ToList() })
            {
                var perArtist = artists.Select(a => this.TracksOf((string)a["id"]).ToList()).ToList();
                for (var i = 0; tracks.Count < count && perArtist.Any(l => i < l.Count); i++)
                {
                    tracks.AddRange(perArtist.Where(l => i < l.Count).Select(l => l[i]).Except(tracks).Take(count - tracks.Count).ToList());
                }
            }
        }

        /// <summary>A station's tracks: its seed artists' tracks, then as many as FillFromSimilarArtists adds.</summary>
        public List<JObject> StationTracks(IEnumerable<string> artistIds)
        {
            var tracks = artistIds.SelectMany(this.TracksOf).ToList();
            this.FillFromSimilarArtists(tracks, int.MaxValue);
            return tracks;
        }

        public JObject Thumbnails(string id)
        {
            var thumbs = new JObject();
            foreach (var size in new[] { "50x50", "100x100", "120x120", "200x200", "320x320" })
            {
                thumbs[size] = this._baseAddress() + "images/" + id + "/" + size + ".png";
            }

            return thumbs;
        }

        /// <summary>A premium offering (catalogue "offerings") as the service lists it.</summary>
        public JObject OfferingJson(JObject offering)
        {
            return new JObject
            {
                { "id", offering["id"] },
                { "type", offering["type"] },
                { "freetrial", offering["freetrial"] },
                { "price", new JObject { { "value", offering["price"] }, { "valueunit", offering["currency"] } } },
                { "duration", new JObject { { "membership", offering["membership"] }, { "repeats", !(bool)offering["freetrial"] } } },
                // The features the offering gives (the stand-in's tiers share one feature set).
                { "features", this.Data["features"].DeepClone() }
            };
        }

        /// <summary>The address of one of an item's pictures (e.g. an artist's "panorama1").</summary>
        public string ImageUri(string id, string name)
        {
            return this._baseAddress() + "images/" + id + "/" + name + ".png";
        }

        public JObject GenreJson(string genreId)
        {
            var genre = this.Find(this.Genres, genreId);
            var json = new JObject { { "id", genreId }, { "name", genre == null ? genreId : (string)genre["name"] } };
            if (genre != null && genre["languages"] != null)
            {
                json["languages"] = genre["languages"];
            }

            return json;
        }

        public JObject ArtistJson(JObject artist, bool full = true)
        {
            var json = new JObject
            {
                { "type", "musicartist" },
                { "id", artist["id"] },
                { "name", artist["name"] },
                { "thumbnails", this.Thumbnails((string)artist["id"]) }
            };
            if (full)
            {
                json["country"] = artist["country"];
                json["description"] = artist["description"];
                json["wikipediaurl"] = artist["wikipediaurl"];
                json["genres"] = new JArray(this.GenresOf(artist).Select(g => this.GenreJson(g)));
                var origin = (JObject)artist["origin"];
                json["origin"] = new JObject
                {
                    { "name", origin["name"] },
                    { "location", new JObject { { "lat", origin["lat"] }, { "lng", origin["lng"] } } }
                };
            }

            return json;
        }

        private JObject Performers(string artistId)
        {
            var artist = this.Find(this.Artists, artistId);
            return new JObject { { "performers", new JArray(this.ArtistJson(artist, false)) } };
        }

        /// <summary>
        /// An album or single with its tracks, or a track with the album it is taken from.
        /// </summary>
        public JObject ProductJson(JObject product, bool withTracks = true)
        {
            var isTrack = product["album"] != null;
            var json = new JObject
            {
                { "type", isTrack ? "musictrack" : "musiccollection" },
                { "id", product["id"] },
                { "name", product["name"] },
                { "category", isTrack ? "track" : product["category"] },
                { "thumbnails", this.Thumbnails(isTrack ? (string)product["album"] : (string)product["id"]) },
                { "genres", new JArray(this.GenreJson((string)product["genre"])) },
                { "creators", this.Performers((string)product["artist"]) },
                { "streetreleasedate", product["released"] }
            };
            if (product["actors"] != null)
            {
                json["creators"]["actors"] = new JArray(product["actors"].Values<string>().Select(a => this.ArtistJson(this.Find(this.Artists, a), false)));
            }

            if (isTrack)
            {
                json["duration"] = product["duration"];
                json["sequence"] = product["sequence"];
                json["bpm"] = product["bpm"];
                json["takenfrom"] = this.ProductJson(this.Find(this.Albums, (string)product["album"]), false);
                json["price"] = new JObject { { "value", 0.99 }, { "currency", "GBP" } };
            }
            else
            {
                json["label"] = product["label"];
                json["trackcount"] = ((JArray)product["tracks"]).Count;
                json["price"] = new JObject { { "value", product["price"] }, { "currency", "GBP" } };
                if (withTracks)
                {
                    json["tracks"] = new JArray(((JArray)product["tracks"]).Select(t => this.ProductJson((JObject)t, false)));
                }
            }

            return json;
        }

        /// <summary>
        /// A track as a play session or radio station plays it, with its stream addresses.
        /// </summary>
        public string StreamUri(string trackId, string quality)
        {
            return this._baseAddress() + "streams/" + trackId + "/" + quality + ".mp3";
        }

        public JObject PlayableTrackJson(JObject track, int stationIndex, string[] qualities = null)
        {
            var json = this.ProductJson(track, false);
            json["stationtrackindex"] = stationIndex;
            json["sources"] = new JObject
            {
                { "standard", this._baseAddress() + "streams/" + track["id"] + "/standard.mp3" },
                { "high", this._baseAddress() + "streams/" + track["id"] + "/high.mp3" }
            };
            // A request naming its qualities ("quality=normal") gets only those sources.
            if (qualities != null && qualities.Length > 0 && !qualities.Contains("high"))
            {
                ((JObject)json["sources"]).Remove("high");
            }

            return json;
        }

        public JObject MixJson(JObject mix, bool featuredArtists)
        {
            var seeds = mix["seeds"].Values<string>().ToList();
            var json = new JObject
            {
                { "type", "mix" },
                { "id", mix["id"] },
                { "name", mix["name"] },
                { "description", mix["description"] },
                { "parentaladvisory", mix["parentaladvisory"] ?? false },
                { "thumbnails", this.Thumbnails((string)mix["id"]) },
                { "seeds", new JArray(seeds.Select(s => new JObject { { "type", "artistid" }, { "id", s } })) },
                // As many as the mix's station answers (CatalogueRoutes.Radio), so an offline copy asks for them all.
                { "trackcount", this.StationTracks(seeds).Count }
            };
            if (featuredArtists)
            {
                json["featuredartists"] = new JArray(seeds.Select(s => this.ArtistJson(this.Find(this.Artists, s), false)));
            }

            return json;
        }

        public JObject MixGroupJson(JObject group)
        {
            return new JObject
            {
                { "type", "mixgroup" },
                { "id", group["id"] },
                { "name", group["name"] },
                { "isfeatured", group["isfeatured"] ?? false },
                { "isrecommended", group["isrecommended"] ?? false },
                { "mixcount", ((JArray)group["mixes"]).Count },
                { "thumbnails", this.Thumbnails((string)group["id"]) }
            };
        }

        public JObject VenueJson(JObject venue, double? distanceKm)
        {
            var json = new JObject
            {
                { "id", venue["id"] },
                { "type", "venue" },
                { "name", venue["name"] },
                { "address", venue["address"] },
                { "city", venue["city"] },
                { "country", venue["country"] },
                { "postalcode", venue["postalcode"] },
                { "phone", venue["phone"] },
                { "latitude", venue["latitude"] },
                { "longitude", venue["longitude"] },
                { "uri", this._baseAddress() + "venues/" + (string)venue["id"] },
                { "images", new JArray() }
            };
            if (distanceKm != null)
            {
                json["distance"] = (int)Math.Round(distanceKm.Value);
            }

            return json;
        }

        /// <summary>
        /// Distance in kilometres between two points (haversine).
        /// </summary>
        public static double DistanceKm(double lat1, double lng1, double lat2, double lng2)
        {
            const double EarthRadius = 6371.0;
            var dLat = (lat2 - lat1) * Math.PI / 180;
            var dLng = (lng2 - lng1) * Math.PI / 180;
            var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2)
                + Math.Cos(lat1 * Math.PI / 180) * Math.Cos(lat2 * Math.PI / 180) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
            return EarthRadius * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }
    }
}
