// Stand-in for the music service: catalogue answers (search, artists, products, genres, mixes, gigs, lyrics, views).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace MusicService
{
    /// <summary>
    /// Answers the catalogue paths, computing search, filters, ordering and paging from the
    /// request and the catalogue.
    /// </summary>
    public sealed class CatalogueRoutes
    {
        private readonly Catalogue _catalogue;

        public CatalogueRoutes(Catalogue catalogue)
        {
            this._catalogue = catalogue;
        }

        private static ServiceResponse NotFound()
        {
            return ServiceResponse.Error(HttpStatusCode.NotFound, "notfound");
        }

        /// <summary>
        /// search/: term (q), categories, genre, tempo range (bpm=min-max), ordering, paging.
        /// </summary>
        public ServiceResponse Search(ServiceRequest request)
        {
            var term = request.Q("q");
            var genre = request.Q("genre");
            var bpm = request.Q("bpm");
            if (string.IsNullOrEmpty(term) && string.IsNullOrEmpty(genre) && string.IsNullOrEmpty(bpm))
            {
                return ServiceResponse.Error(HttpStatusCode.BadRequest, "missingsearchterm");
            }

            var categories = new HashSet<string>(request.All("category"), StringComparer.OrdinalIgnoreCase);
            Func<string, bool> wanted = c => categories.Count == 0 || categories.Contains(c);
            int minBpm = 0, maxBpm = int.MaxValue;
            if (!string.IsNullOrEmpty(bpm))
            {
                var parts = bpm.Split('-');
                if (parts.Length != 2 || !int.TryParse(parts[0], out minBpm) || !int.TryParse(parts[1], out maxBpm))
                {
                    return ServiceResponse.Error(HttpStatusCode.BadRequest, "badbpm");
                }
            }

            var results = new List<Tuple<JObject, string, int, string>>();
            Func<string, bool> matches = name => string.IsNullOrEmpty(term) || name.IndexOf(term, StringComparison.OrdinalIgnoreCase) >= 0;
            if (string.IsNullOrEmpty(bpm))
            {
                if (wanted("artist"))
                {
                    foreach (var artist in this._catalogue.Artists.Where(a => matches((string)a["name"]) && (genre == null || this._catalogue.GenresOf(a).Contains(genre))))
                    {
                        results.Add(Tuple.Create(this._catalogue.ArtistJson(artist), (string)artist["name"], (int)artist["popularity"], (string)null));
                    }
                }

                foreach (var album in this._catalogue.Albums.Where(a => wanted((string)a["category"]) && (genre == null || (string)a["genre"] == genre)))
                {
                    var artistName = (string)this._catalogue.Find(this._catalogue.Artists, (string)album["artist"])["name"];
                    if (matches((string)album["name"]) || matches(artistName))
                    {
                        results.Add(Tuple.Create(this._catalogue.ProductJson(album, false), (string)album["name"], 50, (string)album["released"]));
                    }
                }

                if (wanted("radiostation") || wanted("mix") || wanted("curatedmix"))
                {
                    foreach (var mix in this._catalogue.Mixes.Where(m => matches((string)m["name"])))
                    {
                        results.Add(Tuple.Create(this._catalogue.MixJson(mix, false), (string)mix["name"], 40, (string)null));
                    }
                }
            }

            if (wanted("track") || wanted("song"))
            {
                foreach (var track in this._catalogue.Tracks.Where(t => (genre == null || (string)t["genre"] == genre)
                    && (int)t["bpm"] >= minBpm && (int)t["bpm"] <= maxBpm))
                {
                    var artistName = (string)this._catalogue.Find(this._catalogue.Artists, (string)track["artist"])["name"];
                    if (matches((string)track["name"]) || matches(artistName))
                    {
                        results.Add(Tuple.Create(this._catalogue.ProductJson(track, false), (string)track["name"], 30, (string)track["released"]));
                    }
                }
            }

            IEnumerable<Tuple<JObject, string, int, string>> ordered;
            var descending = request.Q("sortorder") == "desc";
            switch (request.Q("orderby"))
            {
                case "name":
                    ordered = descending ? results.OrderByDescending(r => r.Item2, StringComparer.OrdinalIgnoreCase) : results.OrderBy(r => r.Item2, StringComparer.OrdinalIgnoreCase);
                    break;
                case "releasedate":
                    ordered = descending ? results.OrderByDescending(r => r.Item4) : results.OrderBy(r => r.Item4);
                    break;
                default:
                    // Relevance: names starting with the term first, then the more popular.
                    ordered = results
                        .OrderByDescending(r => !string.IsNullOrEmpty(term) && r.Item2.StartsWith(term, StringComparison.OrdinalIgnoreCase))
                        .ThenByDescending(r => r.Item3);
                    break;
            }

            return ServiceResponse.Json(Paging.Page(request, ordered.Select(r => r.Item1)));
        }

        /// <summary>
        /// suggestions/ gives names; suggestions/musicartist gives artists.
        /// </summary>
        public ServiceResponse Suggestions(ServiceRequest request)
        {
            var term = request.Q("q");
            if (string.IsNullOrEmpty(term))
            {
                return ServiceResponse.Error(HttpStatusCode.BadRequest, "missingsearchterm");
            }

            var max = request.Int("maxitems", 3);
            Func<string, bool> matches = name => name.StartsWith(term, StringComparison.OrdinalIgnoreCase)
                || name.IndexOf(" " + term, StringComparison.OrdinalIgnoreCase) >= 0;
            var artists = this._catalogue.Artists.Where(a => matches((string)a["name"])).OrderByDescending(a => (int)a["popularity"]);
            if (request.Segment(1) == "musicartist")
            {
                return ServiceResponse.Json(new JObject { { "items", new JArray(artists.Take(max).Select(a => this._catalogue.ArtistJson(a))) } });
            }

            var names = artists.Select(a => (string)a["name"]);
            if (!request.All("category").Contains("artist"))
            {
                names = names.Concat(this._catalogue.Albums.Select(a => (string)a["name"]).Concat(this._catalogue.Tracks.Select(t => (string)t["name"])).Where(matches));
            }

            return ServiceResponse.Json(new JObject { { "items", new JArray(names.Distinct(StringComparer.OrdinalIgnoreCase).Take(max)) } });
        }

        /// <summary>
        /// creators/..: artists around a place, top artists, one artist, similar artists, an
        /// artist's products, tweets and picture.
        /// </summary>
        public ServiceResponse Creators(ServiceRequest request)
        {
            var first = request.Segment(1);
            if (first == null)
            {
                var location = request.Q("location");
                if (location == null)
                {
                    return ServiceResponse.Error(HttpStatusCode.BadRequest, "missinglocation");
                }

                var parts = location.Split(',');
                double lat, lng;
                if (parts.Length != 2
                    || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
                    || !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out lng))
                {
                    return ServiceResponse.Error(HttpStatusCode.BadRequest, "badlocation");
                }

                var maxDistance = request.Int("maxdistance", 10);
                var near = this._catalogue.Artists
                    .Select(a => new { Artist = a, Distance = Catalogue.DistanceKm(lat, lng, (double)a["origin"]["lat"], (double)a["origin"]["lng"]) })
                    .Where(a => a.Distance <= maxDistance)
                    .OrderBy(a => a.Distance)
                    .Select(a => this._catalogue.ArtistJson(a.Artist));
                return ServiceResponse.Json(Paging.Page(request, near));
            }

            if (first == "top")
            {
                var genre = request.Q("genre");
                var top = this._catalogue.Artists
                    .Where(a => genre == null || this._catalogue.GenresOf(a).Contains(genre))
                    .OrderByDescending(a => (int)a["popularity"])
                    .Select(a => this._catalogue.ArtistJson(a));
                return ServiceResponse.Json(Paging.Page(request, top));
            }

            if (first == "image")
            {
                var byName = this._catalogue.FindArtistByName(request.Q("name") ?? string.Empty);
                return byName == null ? NotFound() : ServiceResponse.Bytes(Images.Png, "image/png");
            }

            var artist = this._catalogue.Find(this._catalogue.Artists, first);
            if (artist == null)
            {
                return NotFound();
            }

            switch (request.Segment(2))
            {
                case null:
                    return ServiceResponse.Json(this._catalogue.ArtistJson(artist));
                case "similar":
                    var genres = this._catalogue.GenresOf(artist).ToList();
                    var similar = this._catalogue.Artists
                        .Where(a => a != artist && this._catalogue.GenresOf(a).Any(genres.Contains))
                        .OrderByDescending(a => (int)a["popularity"])
                        .Select(a => this._catalogue.ArtistJson(a));
                    return ServiceResponse.Json(Paging.Page(request, similar));
                case "products":
                    return ServiceResponse.Json(Paging.Page(request, this.ArtistProducts(request, (string)artist["id"])));
                case "tweets":
                    // The artist's tweets the catalogue holds (its "tweets"), else none.
                    return ServiceResponse.Json(new JObject { { "items", artist["tweets"] ?? new JArray() } });
                case "image":
                    return ServiceResponse.Bytes(Images.Png, "image/png");
                default:
                    return NotFound();
            }
        }

        private IEnumerable<JToken> ArtistProducts(ServiceRequest request, string artistId)
        {
            var categories = new HashSet<string>(request.All("category"), StringComparer.OrdinalIgnoreCase);
            var products = new List<JObject>();
            products.AddRange(this._catalogue.Albums.Where(a => (string)a["artist"] == artistId && (categories.Count == 0 || categories.Contains((string)a["category"]))));
            if (categories.Contains("track"))
            {
                products.AddRange(this._catalogue.TracksOf(artistId));
            }

            var descending = request.Q("sortorder") != "asc";
            IEnumerable<JObject> ordered;
            switch (request.Q("orderby"))
            {
                case "name":
                    ordered = request.Q("sortorder") == "desc" ? products.OrderByDescending(p => (string)p["name"]) : products.OrderBy(p => (string)p["name"]);
                    break;
                default:
                    // Newest first unless asked otherwise.
                    ordered = descending ? products.OrderByDescending(p => (string)p["released"]) : products.OrderBy(p => (string)p["released"]);
                    break;
            }

            return ordered.Select(p => this._catalogue.ProductJson(p, false));
        }

        /// <summary>
        /// products/..: one product, similar products, charts, new releases, samples, lyrics and
        /// store links.
        /// </summary>
        public ServiceResponse Products(ServiceRequest request)
        {
            var first = request.Segment(1);
            switch (first)
            {
                case "top":
                case "new":
                    var category = request.Q("category");
                    var genre = request.Q("genre");
                    IEnumerable<JObject> products = category == "track" ? this._catalogue.Tracks : this._catalogue.Albums.Where(a => category == null || (string)a["category"] == category);
                    products = products.Where(p => genre == null || (string)p["genre"] == genre);
                    products = first == "new"
                        ? products.OrderByDescending(p => (string)p["released"])
                        : products.OrderByDescending(p => (int)this._catalogue.Find(this._catalogue.Artists, (string)p["artist"])["popularity"]);
                    return ServiceResponse.Json(Paging.Page(request, products.Select(p => this._catalogue.ProductJson(p, false))));
                case "lyrics":
                    return this.Lyrics(request);
            }

            var product = this._catalogue.FindProduct(first);
            if (product == null)
            {
                return NotFound();
            }

            switch (request.Segment(2))
            {
                case null:
                    return ServiceResponse.Json(this._catalogue.ProductJson(product));
                case "similar":
                    var similar = this._catalogue.Albums
                        .Where(a => (string)a["genre"] == (string)product["genre"] && (string)a["id"] != (string)product["id"])
                        .Select(a => this._catalogue.ProductJson(a, false));
                    return ServiceResponse.Json(Paging.Page(request, similar));
                case "sample":
                    return ServiceResponse.Bytes(Images.SilentMp3, "audio/mpeg");
                case "links":
                    return ServiceResponse.Json(new JObject
                    {
                        { "links", new JArray(new JObject { { "href", "http://127.0.0.1/store/" + product["id"] }, { "rel", request.Segment(3) ?? "web" } }) }
                    });
                default:
                    return NotFound();
            }
        }

        private ServiceResponse Lyrics(ServiceRequest request)
        {
            var artist = request.Q("artist");
            var title = request.Q("title");
            if (string.IsNullOrEmpty(artist) || string.IsNullOrEmpty(title))
            {
                return ServiceResponse.Error(HttpStatusCode.BadRequest, "missingartistortitle");
            }

            var lyrics = ((JArray)this._catalogue.Data["lyrics"]).Cast<JObject>().FirstOrDefault(
                l => string.Equals((string)l["artist"], artist, StringComparison.OrdinalIgnoreCase)
                    && string.Equals((string)l["title"], title, StringComparison.OrdinalIgnoreCase));
            if (lyrics == null)
            {
                return NotFound();
            }

            var lines = ((JArray)lyrics["lines"]).Select(l => new { Ms = (long)l[0], Line = (string)l[1] }).ToList();
            var signedIn = request.BearerToken() != null;
            var json = new JObject
            {
                { "provider", lyrics["provider"] },
                { "snippet", lines[0].Line }
            };
            if (signedIn)
            {
                json["lyrics"] = string.Join("\n", lines.Select(l => l.Line));
                json["lrc"] = new JArray(lines.Select(l => new JObject { { "line", l.Line }, { "milliseconds", l.Ms } }));
            }

            return ServiceResponse.Json(json);
        }

        public ServiceResponse Genres(ServiceRequest request)
        {
            return ServiceResponse.Json(new JObject { { "items", new JArray(this._catalogue.Genres.Select(g => this._catalogue.GenreJson((string)g["id"]))) } });
        }

        public ServiceResponse Languages(ServiceRequest request)
        {
            return ServiceResponse.Json(new JObject { { "items", new JArray(this._catalogue.Languages.Select(l => new JObject { { "id", l["id"] }, { "name", l["name"] } })) } });
        }

        /// <summary>
        /// mixes/: all mixes; mixes/groups/: groups; mixes/groups/{id}/: a group's mixes;
        /// mixes/{id}/: one mix. Exclusive tags keep groups of those markets in the list of groups.
        /// </summary>
        public ServiceResponse Mixes(ServiceRequest request)
        {
            var featured = request.Q("view") == "topftartists";
            var tags = request.All("exclusivetag");
            if (request.Segment(1) == "groups")
            {
                var groupId = request.Segment(2);
                if (groupId == null)
                {
                    var groups = this._catalogue.MixGroups
                        .Where(g => g["exclusivetag"] == null || tags.Contains((string)g["exclusivetag"]))
                        .Select(g => this._catalogue.MixGroupJson(g));
                    return ServiceResponse.Json(Paging.Page(request, groups));
                }

                // A group asked for by id answers its mixes whatever the tags: the views list every group (the
                // exclusive ones too), and the apps open a group from there.
                var group = this._catalogue.Find(this._catalogue.MixGroups, groupId);
                if (group == null)
                {
                    return NotFound();
                }

                var mixes = group["mixes"].Values<string>().Select(id => this._catalogue.MixJson(this._catalogue.Find(this._catalogue.Mixes, id), featured));
                return ServiceResponse.Json(new JObject { { "items", new JArray(mixes) }, { "name", group["name"] } });
            }

            if (request.Segment(1) == null)
            {
                return ServiceResponse.Json(Paging.Page(request, this._catalogue.Mixes.Select(m => this._catalogue.MixJson(m, featured))));
            }

            var mix = this._catalogue.Find(this._catalogue.Mixes, request.Segment(1));
            return mix == null ? NotFound() : ServiceResponse.Json(this._catalogue.MixJson(mix, true));
        }

        /// <summary>
        /// radio/: a station made from artist names; radio/stations/{id}: a mix's station. Both
        /// answer the mix with its tracks, paged: the seed artists' tracks, then, as a radio goes on,
        /// the tracks of artists like them and then of the others, until the catalogue's are all played.
        /// </summary>
        public ServiceResponse Radio(ServiceRequest request)
        {
            JObject mixJson;
            List<JObject> tracks;
            if (request.Segment(1) == "stations")
            {
                var mix = this._catalogue.Find(this._catalogue.Mixes, request.Segment(2));
                if (mix == null)
                {
                    return NotFound();
                }

                mixJson = this._catalogue.MixJson(mix, false);
                tracks = this._catalogue.StationTracks(mix["seeds"].Values<string>());
            }
            else
            {
                var artists = request.All("artist").Select(this._catalogue.FindArtistByName).Where(a => a != null).ToList();
                if (artists.Count == 0)
                {
                    return NotFound();
                }

                mixJson = new JObject
                {
                    { "type", "mix" },
                    { "name", string.Join(", ", artists.Select(a => (string)a["name"])) + " radio" },
                    { "seeds", new JArray(artists.Select(a => new JObject { { "type", "artistid" }, { "id", a["id"] } })) }
                };
                tracks = this._catalogue.StationTracks(artists.Select(a => (string)a["id"]));
            }

            mixJson["trackcount"] = tracks.Count;
            var start = Math.Max(0, request.Int("startindex", 0));
            var count = request.Int("itemsperpage", Paging.DefaultItemsPerPage);
            mixJson["items"] = new JArray(tracks.Skip(start).Take(count).Select((t, i) => this._catalogue.PlayableTrackJson(t, start + i, request.All("quality"))));
            return ServiceResponse.Json(mixJson);
        }

        /// <summary>
        /// events/recommendations/: gigs near a place, by term, artist (name or id) or venue, in a
        /// date range; events/{id}/: one gig.
        /// </summary>
        public ServiceResponse Events(ServiceRequest request)
        {
            double? lat = null, lng = null;
            var location = request.Q("location");
            if (location != null)
            {
                var parts = location.Split(',');
                double la, lo;
                if (parts.Length == 2 && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out la)
                    && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out lo))
                {
                    lat = la;
                    lng = lo;
                }
            }

            Func<JObject, JObject> gigJson = gig =>
            {
                var venue = this._catalogue.Find(this._catalogue.Data["venues"].Cast<JObject>(), (string)gig["venue"]);
                double? distance = lat == null ? (double?)null : Catalogue.DistanceKm(lat.Value, lng.Value, (double)venue["latitude"], (double)venue["longitude"]);
                return new JObject
                {
                    { "id", gig["id"] },
                    { "name", gig["name"] },
                    { "type", "event" },
                    { "hastickets", gig["hastickets"] },
                    { "starttime", gig["starttime"] },
                    { "venue", this._catalogue.VenueJson(venue, distance) },
                    { "performers", new JArray(gig["performers"].Values<string>().Select(a => this._catalogue.ArtistJson(this._catalogue.Find(this._catalogue.Artists, a), false))) },
                    // A gig with tickets on sale has the service's own ticket desk as its provider.
                    { "providers", (bool)gig["hastickets"]
                        ? new JArray(new JObject
                            {
                                { "name", "Ticket desk" }, { "type", "tickets" }, { "primary", true },
                                { "buylink", this._catalogue.Address("tickets/" + (string)gig["id"]) }, { "buylinkmobileenabled", true }
                            })
                        : new JArray() }
                };
            };

            if (request.Segment(1) != "recommendations")
            {
                var gig = this._catalogue.Find(this._catalogue.Gigs, request.Segment(1));
                return gig == null ? NotFound() : ServiceResponse.Json(gigJson(gig));
            }

            IEnumerable<JObject> gigs = this._catalogue.Gigs;
            var term = request.Q("q");
            var artistName = request.Q("artist");
            var artistId = request.Q("creatorid");
            var venueId = request.Q("venueid");
            Func<JObject, IEnumerable<JObject>> performers = g => g["performers"].Values<string>().Select(id => this._catalogue.Find(this._catalogue.Artists, id));
            if (term != null)
            {
                gigs = gigs.Where(g => ((string)g["name"]).IndexOf(term, StringComparison.OrdinalIgnoreCase) >= 0
                    || performers(g).Any(a => ((string)a["name"]).IndexOf(term, StringComparison.OrdinalIgnoreCase) >= 0));
            }
            else if (artistName != null)
            {
                gigs = gigs.Where(g => performers(g).Any(a => string.Equals((string)a["name"], artistName, StringComparison.OrdinalIgnoreCase)));
            }
            else if (artistId != null)
            {
                gigs = gigs.Where(g => g["performers"].Values<string>().Contains(artistId));
            }
            else if (venueId != null)
            {
                gigs = gigs.Where(g => (string)g["venue"] == venueId);
            }

            var startDate = request.Q("startdate");
            var endDate = request.Q("enddate");
            if (startDate != null)
            {
                gigs = gigs.Where(g => string.CompareOrdinal(((string)g["starttime"]).Substring(0, 10), startDate) >= 0);
            }

            if (endDate != null)
            {
                gigs = gigs.Where(g => string.CompareOrdinal(((string)g["starttime"]).Substring(0, 10), endDate) <= 0);
            }

            var list = gigs.Select(gigJson).ToList();
            if (request.Q("filterby") == "location" && lat != null)
            {
                list = list.Where(g => (int)g["venue"]["distance"] <= 100).ToList();
            }

            if (lat != null)
            {
                list = list.OrderBy(g => (int)g["venue"]["distance"]).ToList();
            }

            return ServiceResponse.Json(Paging.Page(request, list));
        }

        /// <summary>
        /// views/{name}/: a page of slots put together from the catalogue.
        /// </summary>
        public ServiceResponse Views(ServiceRequest request)
        {
            var slots = new JArray();
            Action<string, JToken> slot = (name, content) => slots.Add(new JObject { { "slot", name }, { "content", content } });
            var newReleases = new JObject { { "musiccollectionlist", new JArray(this._catalogue.Albums.OrderByDescending(a => (string)a["released"]).Select(a => this._catalogue.ProductJson(a, false))) } };
            var stations = new JObject { { "items", new JArray(this._catalogue.Mixes.Select(m => this._catalogue.MixJson(m, false))) } };
            var groups = new JObject { { "items", new JArray(this._catalogue.MixGroups.Select(g => this._catalogue.MixGroupJson(g))) } };
            switch (request.Segment(1))
            {
                case "home":
                    // The free tier's features, as views/user gives them (the tablet app reads its
                    // entitlements from the home view's "defaultfeatures").
                    slot("defaultfeatures", this._catalogue.Data["features"]);
                    slot("FeaturedCollections", newReleases);
                    slot("radioStations", stations);
                    // The offerings a user can subscribe to (the tablet app buys from these).
                    slot("premiumofferings", new JObject { { "items", new JArray(((JArray)this._catalogue.Data["offerings"]).Cast<JObject>().Select(o => this._catalogue.OfferingJson(o))) } });
                    // The store's client configuration (the phone app's store settings: sharing, thumbs, store
                    // button, download mechanism); its territory stands at the top of the answer.
                    slot("config", this._catalogue.Data["clientconfig"]);
                    return ServiceResponse.Json(new JObject { { "territory", request.Territory ?? "gb" }, { "slots", slots } });
                case "usermixes":
                    slot("recommendedMixes", stations);
                    slot("recommendedMixGroups", groups);
                    break;
                case "store":
                    slot("FeaturedCollections", newReleases);
                    slot("TopTracks", new JObject { { "musictracklist", new JArray(this._catalogue.Tracks.Take(10).Select(t => this._catalogue.ProductJson(t, false))) } });
                    slot("TopCollections", newReleases);
                    slot("Genres", new JArray(this._catalogue.Genres.Select(g => this._catalogue.GenreJson((string)g["id"]))));
                    break;
                case "genre":
                    // The store's genre page: the genre's top tracks and top albums, the most popular artists' first.
                    var genreId = request.Q("genre");
                    Func<JObject, int> popularity = p => (int)this._catalogue.Find(this._catalogue.Artists, (string)p["artist"])["popularity"];
                    slot("TopTracks", new JObject { { "musictracklist", new JArray(this._catalogue.Tracks.Where(t => (string)t["genre"] == genreId).OrderByDescending(popularity).Select(t => this._catalogue.ProductJson(t, false))) } });
                    slot("TopCollections", new JObject { { "musiccollectionlist", new JArray(this._catalogue.Albums.Where(a => (string)a["genre"] == genreId).OrderByDescending(popularity).Select(a => this._catalogue.ProductJson(a, false))) } });
                    break;
                case "artist":
                    return this.ArtistView(request);
                case "premiumartist":
                    return this.PremiumArtistView(request);
                case "groupedmixes":
                    // The mix groups (the Android app's genres and themes pages), of the kind asked for
                    // (radiostationgroup: GenreRadioStationGroup or GeneralRadioStationGroup), else all.
                    var kind = request.Q("radiostationgroup");
                    slot("radioStationGroupedMixes", new JObject { { "items", new JArray(this._catalogue.MixGroups
                        .Where(g => kind == null || (string)g["radiostationgroup"] == kind).Select(g => this._catalogue.MixGroupJson(g))) } });
                    break;
                case "garvato":
                    slot("radioStations", stations);
                    slot("genreRadioGroups", groups);
                    slot("generalRadioGroups", groups);
                    break;
                default:
                    slot("radioStations", stations);
                    break;
            }

            return ServiceResponse.Json(new JObject { { "slots", slots } });
        }

        /// <summary>
        /// views/premiumartist/?id=&amp;name=: the subscriber's artist page (the Android app's): the artist with its biography, its
        /// top songs and its latest albums. An id the catalogue lacks (the app sends 0 for ids that are not numbers) falls
        /// back to the name.
        /// </summary>
        private ServiceResponse PremiumArtistView(ServiceRequest request)
        {
            var artist = (request.Q("id") != null ? this._catalogue.Find(this._catalogue.Artists, request.Q("id")) : null)
                ?? this._catalogue.FindArtistByName(request.Q("name") ?? string.Empty);
            if (artist == null)
            {
                return NotFound();
            }

            string id = (string)artist["id"];
            var slots = new JArray();
            Action<string, JToken> slot = (name, content) => slots.Add(new JObject { { "slot", name }, { "content", content } });
            Func<IEnumerable<JToken>, JObject> items = list => new JObject { { "items", new JArray(list) } };
            var details = this._catalogue.ArtistJson(artist);
            details["biography"] = artist["description"];
            slot("Artist", details);
            slot("TopSongs", items(this._catalogue.TracksOf(id).Select(t => this._catalogue.ProductJson(t, false))));
            slot("RecentCollections", items(this._catalogue.Albums.Where(a => (string)a["artist"] == id).OrderByDescending(a => (string)a["released"]).Select(a => this._catalogue.ProductJson(a, false))));
            return ServiceResponse.Json(new JObject { { "slots", slots } });
        }

        /// <summary>
        /// views/artist/?id=|name=: the artist page of the artist with that id (else that name): the artist with its
        /// biography (the catalogue's description) and pictures, top songs and albums, similar artists, tweets (the
        /// catalogue's), upcoming gigs and the mixes seeded with the artist.
        /// </summary>
        private ServiceResponse ArtistView(ServiceRequest request)
        {
            var artist = request.Q("id") != null
                ? this._catalogue.Find(this._catalogue.Artists, request.Q("id"))
                : this._catalogue.FindArtistByName(request.Q("name") ?? string.Empty);
            if (artist == null)
            {
                return NotFound();
            }

            string id = (string)artist["id"];
            var slots = new JArray();
            Action<string, JToken> slot = (name, content) => slots.Add(new JObject { { "slot", name }, { "content", content } });
            Func<IEnumerable<JToken>, JObject> items = list => new JObject { { "items", new JArray(list) } };
            var details = this._catalogue.ArtistJson(artist);
            details["biography"] = artist["description"];
            details["panoramaimages"] = new JArray(Enumerable.Range(1, 3).Select(i => this._catalogue.ImageUri(id, "panorama" + i)));
            var genres = this._catalogue.GenresOf(artist).ToList();
            slot("Artist", details);
            slot("TopSongs", items(this._catalogue.TracksOf(id).Select(t => this._catalogue.ProductJson(t, false))));
            slot("TopAlbums", items(this._catalogue.Albums.Where(a => (string)a["artist"] == id).OrderByDescending(a => (string)a["released"]).Select(a => this._catalogue.ProductJson(a, false))));
            slot("SimilarArtists", items(this._catalogue.Artists.Where(a => a != artist && this._catalogue.GenresOf(a).Any(genres.Contains)).Select(a => this._catalogue.ArtistJson(a, false))));
            slot("Tweets", artist["tweets"] ?? new JArray());
            slot("Gigs", items(this._catalogue.Gigs.Where(g => g["performers"].Values<string>().Contains(id)).OrderBy(g => (string)g["starttime"]).Select(g => new JObject
            {
                { "id", g["id"] },
                { "name", g["name"] },
                { "type", "event" },
                { "hastickets", g["hastickets"] },
                { "starttime", g["starttime"] },
                { "venue", this._catalogue.VenueJson(this._catalogue.Find(this._catalogue.Data["venues"].Cast<JObject>(), (string)g["venue"]), null) },
                { "performers", new JArray(g["performers"].Values<string>().Select(a => this._catalogue.ArtistJson(this._catalogue.Find(this._catalogue.Artists, a), false))) }
            })));
            slot("Mixes", items(this._catalogue.Mixes.Where(m => m["seeds"].Values<string>().Contains(id)).Select(m => this._catalogue.MixJson(m, false))));
            slot("CreateRadio", new JObject { { "createRadioEnabled", true } });
            return ServiceResponse.Json(new JObject { { "slots", slots } });
        }
    }
}
