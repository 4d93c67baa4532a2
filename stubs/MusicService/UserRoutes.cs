// Stand-in for the music service's per-user services (history, relationships, play sessions, inbox, preferences, subscriptions, purchases).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace MusicService
{
    /// <summary>
    /// Answers users/{id}/...: the caller's bearer token must belong to that user. Subscription
    /// answers always say the user has no paid subscription (only a trial a test started is
    /// listed), and buying or redeeming one is refused.
    /// </summary>
    public sealed class UserRoutes
    {
        private readonly Catalogue _catalogue;
        private readonly UserStore _users;
        private readonly Dictionary<string, JArray> _sharedSeeds = new Dictionary<string, JArray>();
        private readonly HashSet<string> _paymentHashes = new HashSet<string>(); // given with an acquired package
        private readonly AppRoutes _appRoutes;

        public UserRoutes(Catalogue catalogue, UserStore users)
        {
            this._catalogue = catalogue;
            this._users = users;
            this._appRoutes = new AppRoutes(catalogue);
        }

        public AppRoutes AppRoutes
        {
            get { return this._appRoutes; }
        }

        private static ServiceResponse NotFound(string code = "notfound")
        {
            return ServiceResponse.Error(HttpStatusCode.NotFound, code);
        }

        public ServiceResponse Handle(ServiceRequest request)
        {
            var userId = request.Segment(1);
            var area = request.Segment(2);
            var caller = this._users.UserForToken(request.BearerToken());
            if (caller == null)
            {
                return ServiceResponse.Error(HttpStatusCode.Unauthorized, "invalidtoken");
            }

            if (area == "merge")
            {
                return this.Merge(request, caller, userId);
            }

            if (!string.Equals(caller.Id, userId, StringComparison.OrdinalIgnoreCase))
            {
                return ServiceResponse.Error(HttpStatusCode.Forbidden, "wronguser");
            }

            lock (this._users.SyncRoot)
            {
                switch (area)
                {
                    case "history":
                        return this.History(request, caller);
                    case "creators":
                        return this.TopArtists(request, caller);
                    case "mixes":
                        return this.RecentMixes(request, caller);
                    case "products":
                        return request.Segment(3) == null ? ServiceResponse.Json(Paging.Page(request, new JToken[0])) : NotFound();
                    case "relationships":
                        return request.Segment(3) == "genres" ? this._appRoutes.GenreRelationships(request, caller) : this.Relationships(request, caller);
                    case "home":
                        return this._appRoutes.Home(request, caller);
                    case "medialinks":
                        return this._appRoutes.MediaLinks(request, caller);
                    case "payments":
                        return this.StartOperatorPayment(request) ?? this._appRoutes.Payments(request);
                    case "playlists":
                        return this._appRoutes.Playlists(request, caller);
                    case "playsessions":
                    case "adsplaysessions":
                        return this.PlaySessions(request, caller);
                    case "subscriptions":
                        return this.Subscriptions(request, caller);
                    case "purchases":
                        return this.Purchase(request);
                    case "transactions":
                        return NotFound("notransaction");
                    case "vouchers":
                        return ServiceResponse.Error(HttpStatusCode.BadRequest, "invalidvoucher");
                    case "inbox":
                        return this.Inbox(request, caller);
                    case "devices":
                        return this.RegisterDevice(request, caller);
                    case "preferences":
                        return this.Preferences(request, caller);
                    case "sessions":
                        return ServiceResponse.Empty(HttpStatusCode.NoContent);
                    case "variants":
                        return ServiceResponse.Json(new JObject { { "variants", this._catalogue.Data["variants"] } });
                    case "playme":
                        return ServiceResponse.Json(new JObject { { "canuse", caller.History.Count >= 3 } });
                    case "links":
                        return this.Share(request);
                    case "ads":
                        return ServiceResponse.Json(new JObject { { "ads", new JArray() } });
                    case "collection":
                        return this.Collection(request, caller);
                    case "achievements":
                        return this.Achievements(request, caller);
                    default:
                        return NotFound();
                }
            }
        }

        private ServiceResponse Merge(ServiceRequest request, UserAccount caller, string userId)
        {
            if (!string.Equals(caller.Id, userId, StringComparison.OrdinalIgnoreCase))
            {
                return ServiceResponse.Error(HttpStatusCode.Forbidden, "wronguser");
            }

            var body = request.Body == null ? null : JObject.Parse(request.Body);
            var destination = this._users.UserForToken(body == null ? null : (string)body["destinationtoken"]);
            if (destination == null)
            {
                return ServiceResponse.Error(HttpStatusCode.Unauthorized, "invaliddestinationtoken");
            }

            this._users.Merge(caller, destination);
            return ServiceResponse.Empty(HttpStatusCode.NoContent);
        }

        private ServiceResponse History(ServiceRequest request, UserAccount user)
        {
            if (request.Method == "POST")
            {
                var body = JObject.Parse(request.Body ?? "{}");
                var items = body["items"] as JArray;
                if (items == null || items.Count == 0)
                {
                    return ServiceResponse.Error(HttpStatusCode.BadRequest, "noevents");
                }

                foreach (JObject item in items)
                {
                    item["id"] = Guid.NewGuid().ToString("N");
                    if (item["datetime"] == null)
                    {
                        item["datetime"] = DateTime.UtcNow;
                    }

                    user.History.Add(item);
                }

                return ServiceResponse.Empty(HttpStatusCode.Accepted);
            }

            var action = request.Q("action");
            var events = user.History.Where(e => action == null || string.Equals((string)e["action"], action, StringComparison.OrdinalIgnoreCase)).Reverse();
            return ServiceResponse.Json(Paging.Page(request, events));
        }

        private ServiceResponse TopArtists(ServiceRequest request, UserAccount user)
        {
            var counts = new Dictionary<string, int>();
            foreach (var e in user.History)
            {
                var performers = e.SelectToken("product.creators.performers") as JArray;
                if (performers == null)
                {
                    continue;
                }

                foreach (var performer in performers)
                {
                    var id = (string)performer["id"];
                    if (id != null)
                    {
                        counts[id] = counts.ContainsKey(id) ? counts[id] + 1 : 1;
                    }
                }
            }

            var top = counts.OrderByDescending(c => c.Value).Select(c =>
            {
                var artist = this._catalogue.Find(this._catalogue.Artists, c.Key);
                var json = artist == null ? new JObject { { "type", "musicartist" }, { "id", c.Key } } : this._catalogue.ArtistJson(artist);
                json["playcount"] = c.Value;
                return json;
            });
            return ServiceResponse.Json(Paging.Page(request, top));
        }

        private ServiceResponse RecentMixes(ServiceRequest request, UserAccount user)
        {
            var mixes = user.History.Select(e => e["mix"] as JObject).Where(m => m != null && m["id"] != null)
                .Reverse().GroupBy(m => (string)m["id"]).Select(g => this._catalogue.Find(this._catalogue.Mixes, g.Key))
                .Where(m => m != null).Select(m => this._catalogue.MixJson(m, false));
            return ServiceResponse.Json(Paging.Page(request, mixes));
        }

        /// <summary>
        /// A liked-artist relationship of the user, as the relationship calls and the user view
        /// list it.
        /// </summary>
        internal JObject RelationshipJson(string type, string artistId, UserAccount user)
        {
            return this.RelationshipJson(type, this._catalogue.Find(this._catalogue.Artists, artistId), user);
        }

        private JObject RelationshipJson(string type, JObject artist, UserAccount user)
        {
            return new JObject
            {
                { "type", type },
                { "territory", user.Territory },
                { "subject", this._catalogue.ArtistJson(artist, false) }
            };
        }

        private ServiceResponse Relationships(ServiceRequest request, UserAccount user)
        {
            var type = request.Segment(3);
            var entityId = request.Segment(4);
            var name = request.Q("name");
            if (type == null || (entityId == null && name == null && request.Method == "GET"))
            {
                var types = type != null ? new[] { type } : request.All("relationtype");
                var list = user.Relationships
                    .Where(r => types.Length == 0 || types.Contains(r.Key, StringComparer.OrdinalIgnoreCase))
                    .Select(r => this.RelationshipJson(r.Key, this._catalogue.Find(this._catalogue.Artists, r.Value), user));
                return ServiceResponse.Json(Paging.Page(request, list));
            }

            if (request.Method == "PUT" && entityId == null)
            {
                var body = JObject.Parse(request.Body ?? "{}");
                foreach (var item in (JArray)body["items"] ?? new JArray())
                {
                    var liked = this._catalogue.Find(this._catalogue.Artists, (string)item["id"]);
                    if (liked != null && !user.Relationships.Contains(new KeyValuePair<string, string>(type, (string)liked["id"])))
                    {
                        user.Relationships.Add(new KeyValuePair<string, string>(type, (string)liked["id"]));
                    }
                }

                return ServiceResponse.Empty(HttpStatusCode.NoContent);
            }

            var artist = entityId != null ? this._catalogue.Find(this._catalogue.Artists, entityId) : this._catalogue.FindArtistByName(name ?? string.Empty);
            if (artist == null)
            {
                return NotFound("entitynotfound");
            }

            var pair = new KeyValuePair<string, string>(type, (string)artist["id"]);
            var exists = user.Relationships.Contains(pair);
            switch (request.Method)
            {
                case "POST":
                    if (!exists)
                    {
                        user.Relationships.Add(pair);
                    }

                    return ServiceResponse.Json(new JObject { { "relationship", this.RelationshipJson(type, artist, user) }, { "isartistincatalogue", true } }, HttpStatusCode.Created);
                case "DELETE":
                    return exists && user.Relationships.Remove(pair) ? ServiceResponse.Empty(HttpStatusCode.NoContent) : NotFound("norelationship");
                default:
                    return exists
                        ? ServiceResponse.Json(new JObject { { "relationship", this.RelationshipJson(type, artist, user) }, { "isartistincatalogue", true } })
                        : NotFound("norelationship");
            }
        }

        /// <summary>
        /// POST starts a session from seeds (artist ids or names, mix ids, the user) or a share
        /// id and gives its first page; GET {session}/?step=n moves the session on by the n tracks
        /// taken since the last page it gave and gives the page from there (none past its end).
        /// </summary>
        private ServiceResponse PlaySessions(ServiceRequest request, UserAccount user)
        {
            var pageSize = request.Int("itemsperpage", Paging.DefaultItemsPerPage);
            PlaySession session;
            if (request.Method == "POST")
            {
                var body = JObject.Parse(request.Body ?? "{}");
                JArray seeds;
                if (body["shareid"] != null)
                {
                    if (!this._sharedSeeds.TryGetValue((string)body["shareid"], out seeds))
                    {
                        return NotFound("unknownshare");
                    }
                }
                else
                {
                    seeds = body["seeds"] as JArray;
                }

                var tracks = this.TracksForSeeds(seeds, user);
                if (tracks.Count == 0)
                {
                    return NotFound("noseeds");
                }

                // A session draws, like a radio, on artists like the seeds after the seeds' tracks, then on the others,
                // until the catalogue has no track it has not played; one kept on the device takes the page asked for.
                this._catalogue.FillFromSimilarArtists(tracks, request.Q("offline") == "true" ? pageSize : int.MaxValue);

                if (request.Segment(2) == "adsplaysessions")
                {
                    // A mix with an advert plays it after its first tracks (sessions with adverts only).
                    var first = seeds == null ? null : seeds.FirstOrDefault() as JObject;
                    var seedIds = (seeds ?? new JArray()).OfType<JObject>().Select(x => (string)x["id"]).ToList();
                    var mix = first != null && (string)first["type"] == "mixid"
                        ? this._catalogue.Find(this._catalogue.Mixes, (string)first["id"])
                        : this._catalogue.Mixes.FirstOrDefault(m => m["seeds"].Values<string>().SequenceEqual(seedIds)); // a mix sent as its seeds
                    var advert = mix == null ? null : mix["advert"] as JObject;
                    if (advert != null)
                    {
                        tracks.Insert(Math.Min(tracks.Count, (int?)advert["after"] ?? 1), new JObject { { "advert", advert } });
                    }
                }

                session = new PlaySession { Id = Guid.NewGuid().ToString("N"), Tracks = tracks, Name = this.SessionName(seeds) };
                user.Sessions[session.Id] = session;
            }
            else
            {
                if (!user.Sessions.TryGetValue(request.Segment(3) ?? string.Empty, out session))
                {
                    return NotFound("nosession");
                }

                session.Position += Math.Max(0, request.Int("step", 0));
            }

            var page = session.Tracks.Skip(session.Position).Take(pageSize).Select((t, i) => t["advert"] != null
                ? this.AdvertJson((JObject)t["advert"])
                : this._catalogue.PlayableTrackJson(t, session.Position + i, request.All("quality")));
            return ServiceResponse.Json(new JObject
            {
                { "id", session.Id },
                { "name", session.Name },
                { "items", new JArray(page) },
                { "thumbnails", this._catalogue.Thumbnails(session.Id) }
            });
        }

        /// <summary>
        /// A payment started by operator billing for a package this service handed out: the operator's
        /// payment page (the operator-billing stand-in, which refuses: no credit) with the address to
        /// return to. Any other payment start is left to the refusal in AppRoutes (null).
        /// </summary>
        private ServiceResponse StartOperatorPayment(ServiceRequest request)
        {
            if (request.Method != "POST")
            {
                return null;
            }

            var body = JObject.Parse(request.Body ?? "{}");
            if ((string)body["provider"] != "operatorbilling" || !this._paymentHashes.Contains((string)body["hash"] ?? string.Empty))
            {
                return null;
            }

            return ServiceResponse.Json(new JObject
            {
                { "transactionid", "tx-" + Guid.NewGuid().ToString("N") },
                { "parameters", new JObject
                    {
                        { "url", this._catalogue.Address("operatorbilling/pay") },
                        { "packageid", body["packageid"] },
                        { "returnurl", this._catalogue.Address("payments/complete/") }
                    } }
            });
        }

        /// <summary>
        /// An audio advert as a session item (VAST 2.0): its clip (a short stream) and the advert
        /// server's tracking addresses for the impression and the play events.
        /// </summary>
        private JObject AdvertJson(JObject advert)
        {
            var id = (string)advert["id"];
            Func<string, string> track = name => this._catalogue.Address("adserver/" + id + "/" + name);
            return new JObject
            {
                { "type", "vast" },
                { "version", "2.0" },
                { "ad", new JObject
                    {
                        { "id", id },
                        { "inline", new JObject
                            {
                                { "adsystem", new JObject { { "value", "Stand-in ad server" }, { "version", "1" } } },
                                { "adtitle", advert["title"] },
                                { "impression", new JArray(new JObject { { "value", track("impression") } }) },
                                { "creatives", new JArray(new JObject
                                    {
                                        { "adid", id },
                                        { "linear", new JObject
                                            {
                                                { "mediafiles", new JArray(new JObject
                                                    {
                                                        { "id", id + "-audio" }, { "delivery", "progressive" }, { "type", "audio/mpeg" }, { "bitrate", 64 },
                                                        { "value", this._catalogue.Address("streams/" + id + "/advert.mp3?durationms=" + (int?)advert["durationms"]) }
                                                    }) },
                                                { "trackingevents", new JArray(
                                                    new JObject { { "event", "start" }, { "value", track("start") } },
                                                    new JObject { { "event", "complete" }, { "value", track("complete") } }) }
                                            } }
                                    }) }
                            } }
                    } }
            };
        }

        private List<JObject> TracksForSeeds(JArray seeds, UserAccount user)
        {
            var perArtist = new List<List<JObject>>();
            foreach (JObject seed in seeds ?? new JArray())
            {
                var type = (string)seed["type"];
                var id = (string)seed["id"];
                switch (type)
                {
                    case "artistid":
                        perArtist.Add(this._catalogue.TracksOf(id).ToList());
                        break;
                    case "artistname":
                        var artist = this._catalogue.FindArtistByName((string)seed["name"] ?? string.Empty);
                        if (artist != null)
                        {
                            perArtist.Add(this._catalogue.TracksOf((string)artist["id"]).ToList());
                        }

                        break;
                    case "mixid":
                        var mix = this._catalogue.Find(this._catalogue.Mixes, id);
                        if (mix != null)
                        {
                            perArtist.AddRange(mix["seeds"].Values<string>().Select(a => this._catalogue.TracksOf(a).ToList()));
                        }

                        break;
                    case "userid":
                    case "user":
                    case "playme":
                        perArtist.Add(user.History.Select(e => (string)e.SelectToken("product.id")).Where(p => p != null)
                            .Select(p => this._catalogue.Find(this._catalogue.Tracks, p)).Where(t => t != null).Distinct().ToList());
                        // The user's favourite artists seed it too (favourites as "favourite" or the phone's "allow", and
                        // the taste profile's liked artists).
                        perArtist.AddRange(user.Relationships.Where(r => r.Key == "favourite" || r.Key == "allow" || r.Key == "userlikesartist")
                            .Select(r => this._catalogue.TracksOf(r.Value).ToList()));
                        if (perArtist.All(l => l.Count == 0))
                        {
                            // A listener with nothing played or liked yet starts from the most popular artists.
                            perArtist.AddRange(this._catalogue.Artists.OrderByDescending(a => (int)a["popularity"]).Take(3)
                                .Select(a => this._catalogue.TracksOf((string)a["id"]).ToList()));
                        }

                        break;
                }
            }

            // Artists take turns, so a session does not play one artist's tracks all in a row.
            var result = new List<JObject>();
            for (var i = 0; perArtist.Any(l => i < l.Count); i++)
            {
                result.AddRange(perArtist.Where(l => i < l.Count).Select(l => l[i]));
            }

            return result.Distinct().ToList();
        }

        private string SessionName(JArray seeds)
        {
            var first = seeds == null ? null : seeds.FirstOrDefault() as JObject;
            if (first == null)
            {
                return "Shared mix";
            }

            var mix = (string)first["type"] == "mixid" ? this._catalogue.Find(this._catalogue.Mixes, (string)first["id"]) : null;
            if (mix != null)
            {
                return (string)mix["name"];
            }

            var artist = (string)first["type"] == "artistid" ? this._catalogue.Find(this._catalogue.Artists, (string)first["id"]) : null;
            return (artist != null ? (string)artist["name"] : (string)first["name"] ?? "Your") + " mix";
        }

        private ServiceResponse Subscriptions(ServiceRequest request, UserAccount user)
        {
            switch (request.Method)
            {
                case "GET":
                    if (request.Segment(3) == "offerings")
                    {
                        return NotFound("offeringnotavailable");
                    }

                    return this.RunningTrial(user) ?? NotFound("nosubscription");
                case "POST":
                    // A package bought on the device starts the payment flow (the payment itself is
                    // refused at startpayment); anything else, a free trial included, is unpaid.
                    var body = JObject.Parse(request.Body ?? "{}");
                    var packageId = (string)body["packageid"];
                    if (!string.IsNullOrEmpty(packageId) && !((bool?)body["freetrial"] ?? false))
                    {
                        this._paymentHashes.Add("h-" + packageId);
                        return ServiceResponse.Json(new JObject
                        {
                            { "hash", "h-" + packageId },
                            { "completeurl", this._catalogue.Address("payments/complete/") },
                            { "paymentproviders", new JArray(((JArray)this._catalogue.Data["paymentproviders"]).Where(p => (string)p["id"] == "operatorbilling")) }
                        });
                    }

                    return ServiceResponse.Error(HttpStatusCode.PaymentRequired, "paymentrequired");
                default:
                    return NotFound("nosubscription");
            }
        }

        /// <summary>
        /// The user's free trial while it runs (started by a test's own call; as long as the catalogue's
        /// free-trial offering lasts): the offering as a subscription on an ad-free trial, with its
        /// start and end; null when there is none.
        /// </summary>
        private ServiceResponse RunningTrial(UserAccount user)
        {
            var offering = ((JArray)this._catalogue.Data["offerings"]).Cast<JObject>().FirstOrDefault(o => (bool)o["freetrial"]);
            if (user.TrialStarted == null || offering == null)
            {
                return null;
            }

            var expires = user.TrialStarted.Value + System.Xml.XmlConvert.ToTimeSpan((string)offering["membership"]);
            if (expires <= DateTime.UtcNow)
            {
                return null;
            }

            var trial = this._catalogue.OfferingJson(offering);
            trial["id"] = "s-" + user.Id + "-" + (string)offering["id"];
            trial["status"] = "AdFreeTrial";
            trial["territory"] = user.Territory;
            trial["validity"] = new JObject { { "starts", user.TrialStarted.Value }, { "expires", expires } };
            return ServiceResponse.Json(new JObject { { "subscriptions", new JArray(trial) } });
        }

        /// <summary>
        /// Acquiring a product (POST {"productid": ...}): the user has paid for nothing, so a known
        /// product is answered 202 Accepted with the payment product id (opeId) to pay through the
        /// payment service; no content links are given.
        /// </summary>
        private ServiceResponse Purchase(ServiceRequest request)
        {
            if (request.Method != "POST")
            {
                return NotFound();
            }

            var body = JObject.Parse(request.Body ?? "{}");
            var product = this._catalogue.FindProduct((string)body["productid"]);
            if (product == null)
            {
                return NotFound("productnotfound");
            }

            return ServiceResponse.Json(
                new JObject { { "id", product["id"] }, { "opeId", "ope-" + (string)product["id"] }, { "paymentModel", (string)body["paymentmodel"] ?? "opeDevice" } },
                HttpStatusCode.Accepted);
        }

        /// <summary>
        /// users/{id}/devices/{imei}/notification (POST, the phone's push channel as "notificationtoken"): registers the
        /// channel and, as the service does when it has news for the user, pushes a tile notification to it at once:
        /// the count of unread inbox messages and the newest message's title (a Windows channel in the Windows format).
        /// </summary>
        private ServiceResponse RegisterDevice(ServiceRequest request, UserAccount user)
        {
            JObject body = null;
            try
            {
                body = string.IsNullOrEmpty(request.Body) ? null : JObject.Parse(request.Body);
            }
            catch (Newtonsoft.Json.JsonException)
            {
            }

            Uri channel;
            if (request.Method == "POST" && request.Segment(4) == "notification" && body != null
                && Uri.TryCreate((string)body["notificationtoken"], UriKind.Absolute, out channel))
            {
                var inbox = ((JArray)this._catalogue.Data["inbox"]).Cast<JObject>().ToList();
                int unread = user.InboxRead ? 0 : inbox.Count;
                var newest = inbox.OrderByDescending(m => (string)m["datetime"]).FirstOrDefault();
                if ((string)body["clienttype"] == "Windows8")
                {
                    PushToWindows(channel, unread, newest != null ? (string)newest["title"] : string.Empty);
                    return ServiceResponse.Empty(HttpStatusCode.Created);
                }

                XNamespace wp = "WPNotification";
                var tile = new System.Xml.Linq.XElement(wp + "Notification", new System.Xml.Linq.XAttribute(XNamespace.Xmlns + "wp", "WPNotification"),
                    new System.Xml.Linq.XElement(wp + "Tile",
                        new System.Xml.Linq.XElement(wp + "Count", unread),
                        new System.Xml.Linq.XElement(wp + "BackContent", newest != null ? (string)newest["title"] : string.Empty)));
                System.Threading.Tasks.Task.Run(async () =>
                {
                    try
                    {
                        using (var client = new System.Net.Http.HttpClient())
                        {
                            var message = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, channel)
                            {
                                Content = new System.Net.Http.StringContent(tile.ToString(), System.Text.Encoding.UTF8, "text/xml")
                            };
                            message.Headers.Add("X-WindowsPhone-Target", "token");
                            message.Headers.Add("X-NotificationClass", "1");
                            await client.SendAsync(message).ConfigureAwait(false);
                        }
                    }
                    catch (Exception)
                    {
                        // The phone's push service is gone: the notification is lost, as on the real service.
                    }
                });
            }

            return ServiceResponse.Empty(HttpStatusCode.Created);
        }

        /// <summary>
        /// A Windows channel (device registered with "clienttype" Windows8) takes the Windows notification format: the
        /// count of unread messages as the app tile's badge, the newest message's title as a tile text, each posted with
        /// its X-WNS-Type.
        /// </summary>
        private static void PushToWindows(Uri channel, int unread, string title)
        {
            var badge = new XElement("badge", new XAttribute("value", unread));
            var tile = new XElement("tile", new XElement("visual", new XElement("binding", new XAttribute("template", "TileSquareText04"),
                new XElement("text", new XAttribute("id", 1), title))));
            System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    using (var client = new System.Net.Http.HttpClient())
                    {
                        foreach (var push in new[] { Tuple.Create("wns/badge", badge), Tuple.Create("wns/tile", tile) })
                        {
                            var message = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, channel)
                            {
                                Content = new System.Net.Http.StringContent(push.Item2.ToString(), System.Text.Encoding.UTF8, "text/xml")
                            };
                            message.Headers.Add("X-WNS-Type", push.Item1);
                            await client.SendAsync(message).ConfigureAwait(false);
                        }
                    }
                }
                catch (Exception)
                {
                    // The push service is gone: the notification is lost, as on the real service.
                }
            });
        }

        private ServiceResponse Inbox(ServiceRequest request, UserAccount user)
        {
            if (request.Method == "PUT")
            {
                user.InboxRead = request.Q("read") == "true";
                return ServiceResponse.Empty(HttpStatusCode.NoContent);
            }

            var messages = ((JArray)this._catalogue.Data["inbox"]).Cast<JObject>().Select(m => new JObject
            {
                { "id", m["id"] },
                { "datetime", m["datetime"] },
                { "read", user.InboxRead },
                { "message", new JObject { { "title", m["title"] }, { "body", m["body"] } } },
                { "source", this._catalogue.ArtistJson(this._catalogue.Find(this._catalogue.Artists, (string)m["source"]), false) },
                { "subject", this._catalogue.ProductJson(this._catalogue.Find(this._catalogue.Albums, (string)m["release"]), false) },
                { "thumbnails", this._catalogue.Thumbnails((string)m["release"]) }
            }).ToList();
            if (request.Segment(3) == "unread")
            {
                return ServiceResponse.Json(new JObject { { "unread", messages.Count(m => !(bool)m["read"]) } });
            }

            var read = request.Q("read");
            var filtered = messages.Where(m => read == null || (bool)m["read"] == (read == "true"));
            return ServiceResponse.Json(Paging.Page(request, filtered));
        }

        private ServiceResponse Preferences(ServiceRequest request, UserAccount user)
        {
            var group = request.Segment(3);
            var name = request.Segment(4);
            if (request.Method == "PUT" && group != null && name != null)
            {
                var body = JObject.Parse(request.Body ?? "{}");
                var groupJson = user.Preferences[group] as JObject;
                if (groupJson == null)
                {
                    groupJson = new JObject();
                    user.Preferences[group] = groupJson;
                }

                groupJson[name] = body["value"];
                return ServiceResponse.Empty(HttpStatusCode.NoContent);
            }

            if (request.Method == "PUT" && group != null)
            {
                // A group that is one value (the languages list): the value replaces the group.
                user.Preferences[group] = JObject.Parse(request.Body ?? "{}")["value"];
                return ServiceResponse.Empty(HttpStatusCode.NoContent);
            }

            return ServiceResponse.Json(new JObject { { "value", user.Preferences.DeepClone() } });
        }

        private ServiceResponse Share(ServiceRequest request)
        {
            var body = JObject.Parse(request.Body ?? "{}");
            var seeds = body["seeds"] as JArray;
            if (seeds == null || seeds.Count == 0)
            {
                return ServiceResponse.Error(HttpStatusCode.BadRequest, "noseeds");
            }

            var id = Guid.NewGuid().ToString("N").Substring(0, 10);
            this._sharedSeeds[id] = seeds;
            return ServiceResponse.Json(new JObject { { "id", id }, { "uri", this._catalogue.Thumbnails(id)["50x50"].ToString().Replace("images/" + id + "/50x50.png", "share/" + id) } }, HttpStatusCode.Created);
        }

        private ServiceResponse Collection(ServiceRequest request, UserAccount user)
        {
            if (request.Method == "PUT")
            {
                var body = JObject.Parse(request.Body ?? "{}");
                user.CollectionItems += ((JArray)body["items"] ?? new JArray()).Count;
                return ServiceResponse.Empty(HttpStatusCode.Accepted);
            }

            return user.CollectionItems == 0
                ? ServiceResponse.Empty(HttpStatusCode.NoContent)
                : ServiceResponse.Json(new JObject { { "items", user.CollectionItems } });
        }

        private JObject ProfileJson(UserAccount user)
        {
            return new JObject { { "user-id-hash", user.Id.Replace("-", string.Empty) }, { "name", user.Name }, { "points", user.History.Count * 10 } };
        }

        private ServiceResponse Achievements(ServiceRequest request, UserAccount user)
        {
            switch (request.Segment(3))
            {
                case null:
                    return ServiceResponse.Json(new JObject { { "items", new JArray() } });
                case "profile":
                    return ServiceResponse.Json(this.ProfileJson(user));
                case "leaderboard":
                    return ServiceResponse.Json(new JObject { { "leaderboard", new JArray(this.ProfileJson(user)) } });
                case "favourites":
                    if (request.Method == "PUT")
                    {
                        var body = JObject.Parse(request.Body ?? "{}");
                        user.FavouriteUsers.Add((string)body["user-id-hash"]);
                    }
                    else if (request.Method == "DELETE")
                    {
                        user.FavouriteUsers.Remove(request.Segment(4));
                    }

                    return ServiceResponse.Json(new JObject { { "profiles", new JArray(user.FavouriteUsers.Select(h => new JObject { { "user-id-hash", h } })) } });
                default:
                    return NotFound();
            }
        }
    }
}
