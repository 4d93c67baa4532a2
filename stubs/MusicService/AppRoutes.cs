// Stand-in for the music service: the calls of the Android app's feature layer (home screen, media links, payments,
// genre relationships, playlists, terms, the user view).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace MusicService
{
    /// <summary>
    /// users/{id}/home|medialinks|payments|playlists and relationships/genres, views/user and
    /// termsandconditions/. Payments are never taken: starting one is refused as unpaid and every
    /// transaction reads as failed.
    /// </summary>
    public sealed class AppRoutes
    {
        private readonly Catalogue _catalogue;

        public AppRoutes(Catalogue catalogue)
        {
            this._catalogue = catalogue;
        }

        /// <summary>
        /// The home screen tiles: the user's own mix, then the catalogue's mixes.
        /// </summary>
        public ServiceResponse Home(ServiceRequest request, UserAccount user)
        {
            var items = new JArray { new JObject { { "type", "mymix" }, { "id", "mymix-" + user.Id }, { "name", "My Mix" }, { "likedartistcount", user.Relationships.Count } } };
            foreach (var mix in this._catalogue.Mixes)
            {
                items.Add(new JObject { { "type", "mix" }, { "mix", this._catalogue.MixJson(mix, false) } });
            }

            return ServiceResponse.Json(new JObject { { "timestamp", DateTime.UtcNow.ToString("o") }, { "items", items } });
        }

        /// <summary>
        /// Stream addresses of each known track id, in each quality asked for; subscribers only
        /// (on-demand play and saved tracks), others are refused.
        /// </summary>
        public ServiceResponse MediaLinks(ServiceRequest request, UserAccount user)
        {
            if (user == null || !user.Subscriber)
            {
                return ServiceResponse.Error(HttpStatusCode.Forbidden, "subscriptionrequired");
            }

            var qualities = request.All("quality");
            if (qualities.Length == 0)
            {
                qualities = new[] { "high" };
            }

            var items = new JArray();
            foreach (var id in request.All("id"))
            {
                var track = this._catalogue.Find(this._catalogue.Tracks, id);
                if (track != null)
                {
                    items.Add(new JObject
                    {
                        { "id", id },
                        { "links", new JArray(qualities.Select(q => new JObject { { "quality", q }, { "uri", this._catalogue.StreamUri(id, q) } })) }
                    });
                }
            }

            return ServiceResponse.Json(new JObject { { "items", items } });
        }

        public ServiceResponse Payments(ServiceRequest request)
        {
            if (request.Method == "POST")
            {
                return ServiceResponse.Error(HttpStatusCode.PaymentRequired, "paymentrequired");
            }

            return request.Segment(3) == null
                ? ServiceResponse.Error(HttpStatusCode.NotFound, "notransaction")
                : ServiceResponse.Json(new JObject { { "id", request.Segment(3) }, { "status", "failed" } });
        }

        public ServiceResponse GenreRelationships(ServiceRequest request, UserAccount user)
        {
            if (request.Method == "PUT")
            {
                var body = JObject.Parse(request.Body ?? "{}");
                user.GenreRelationships = new JArray(((JArray)body["items"] ?? new JArray())
                    .Where(i => this._catalogue.Find(this._catalogue.Genres, (string)i["genreid"]) != null));
                return ServiceResponse.Empty(HttpStatusCode.NoContent);
            }

            return ServiceResponse.Json(new JObject { { "items", user.GenreRelationships } });
        }

        /// <summary>
        /// The user's playlists: list, create (POST), replace (PUT) and delete, each stored
        /// playlist with a new version (etag) on every change.
        /// </summary>
        public ServiceResponse Playlists(ServiceRequest request, UserAccount user)
        {
            var id = request.Segment(3);
            var existing = id == null ? null : user.Playlists.FirstOrDefault(p => (string)p["id"] == id);
            switch (request.Method)
            {
                case "GET":
                    if (id == null)
                    {
                        return ServiceResponse.Json(Paging.Page(request, user.Playlists));
                    }

                    return existing == null ? ServiceResponse.Error(HttpStatusCode.NotFound, "playlistnotfound") : ServiceResponse.Json(existing);
                case "POST":
                    var created = this.PlaylistJson(Guid.NewGuid().ToString("N"), request.Body);
                    user.Playlists.Insert(0, created);
                    return ServiceResponse.Json(created, HttpStatusCode.Created);
                case "PUT":
                    if (existing == null)
                    {
                        return ServiceResponse.Error(HttpStatusCode.NotFound, "playlistnotfound");
                    }

                    var updated = this.PlaylistJson(id, request.Body);
                    user.Playlists[user.Playlists.IndexOf(existing)] = updated;
                    return ServiceResponse.Json(updated);
                case "DELETE":
                    if (existing == null)
                    {
                        return ServiceResponse.Error(HttpStatusCode.NotFound, "playlistnotfound");
                    }

                    user.Playlists.Remove(existing);
                    return ServiceResponse.Empty(HttpStatusCode.NoContent);
                default:
                    return ServiceResponse.Error(HttpStatusCode.MethodNotAllowed, "methodnotallowed");
            }
        }

        public ServiceResponse Terms()
        {
            return ServiceResponse.Json((JObject)this._catalogue.Data["terms"]);
        }

        /// <summary>
        /// The user view the app starts from: features (the free tier, unless a test made the user a
        /// subscriber: then unlimited on-demand play and track saving), territory, variants, profile, the offerings and payment providers, and
        /// the liked artists.
        /// </summary>
        public void UserView(Action<string, JToken> slot, ServiceRequest request, UserAccount user, Func<string, string, UserAccount, JObject> relationshipJson)
        {
            var territory = user != null ? user.Territory : request.Territory ?? "gb";
            slot("defaultfeatures", this._catalogue.Data["features"]);
            slot("activefeatures", user != null && user.Subscriber ? this.SubscriberFeatures() : this._catalogue.Data["features"]);
            slot("territory", new JObject { { "territory", territory } });
            slot("config", new JObject { { "territory", territory } });
            slot("variants", new JObject { { "variants", this._catalogue.Data["variants"] } });
            slot("subscriptions", new JObject
            {
                { "offerings", new JArray(((JArray)this._catalogue.Data["offerings"]).Cast<JObject>().Where(o => !(bool)o["freetrial"]).Select(o => new JObject
                    {
                        { "id", o["id"] },
                        { "name", o["name"] ?? o["type"] },
                        { "type", "unlimitedmusic" },
                        { "freetrial", FreeTrialJson(o) },
                        { "packages", new JArray(((JArray)o["packages"] ?? new JArray(o)).Cast<JObject>().Select(p => new JObject
                            {
                                { "id", (string)o["id"] + "-" + (string)p["membership"] },
                                { "price", new JObject { { "value", p["price"] }, { "valueunit", o["currency"] }, { "formatted", FormattedPrice((string)o["currency"], (double)p["price"]) } } },
                                { "duration", p["membership"] }
                            })) }
                    })) }
            });
            var providers = (JArray)this._catalogue.Data["paymentproviders"];
            slot("availableproviders", new JObject { { "available", providers }, { "supported", new JArray(providers.Select(p => (string)p["id"])) } });
            if (user != null)
            {
                slot("profile", new JObject { { "userid", user.Id }, { "items", new JObject { { "name", user.Name } } } });
                slot("tasteFavorites", new JObject { { "items", new JArray(user.Relationships.Select(r => relationshipJson(r.Key, r.Value, user))) } });
            }
        }

        /// <summary>The free tier's features with unlimited on-demand play and track saving (a subscriber's).</summary>
        private JToken SubscriberFeatures()
        {
            var features = (JObject)this._catalogue.Data["features"].DeepClone();
            features["ondemand"] = new JObject { { "unlimited", true } };
            features["tracksave"] = new JObject { { "unlimited", true } };
            features["unlimitedstreaming"] = true;
            return features;
        }

        /// <summary>The offering's free trial: the catalogue's free-trial offering of the same type, if any.</summary>
        private JObject FreeTrialJson(JObject offering)
        {
            var trial = ((JArray)this._catalogue.Data["offerings"]).Cast<JObject>()
                .FirstOrDefault(t => (bool)t["freetrial"] && (string)t["type"] == (string)offering["type"]);
            return trial == null
                ? new JObject { { "available", false } }
                : new JObject { { "available", true }, { "canacquire", true }, { "duration", trial["membership"] } };
        }

        private static string FormattedPrice(string currency, double price)
        {
            var amount = price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
            return currency == "GBP" ? "\u00a3" + amount : amount + " " + currency;
        }

        private JObject PlaylistJson(string id, string body)
        {
            var sent = JObject.Parse(body ?? "{}");
            var items = ((JArray)sent["items"] ?? new JArray())
                .Select(i => this._catalogue.Find(this._catalogue.Tracks, (string)i["id"]))
                .Where(t => t != null)
                .Select(t => this._catalogue.ProductJson(t, false));
            return new JObject
            {
                { "id", id },
                { "name", sent["name"] },
                { "etag", Guid.NewGuid().ToString("N") },
                { "lastmodified", DateTime.UtcNow.ToString("o") },
                { "items", new JArray(items) }
            };
        }
    }
}
