// Stand-in for the music service: sends each request path to its answer.
using System;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace MusicService
{
    /// <summary>
    /// Reads the API version and territory off the path, checks the client id (client_id or
    /// token query parameter), and hands the rest of the path to its routes.
    /// </summary>
    public sealed class ServiceRouter
    {
        private readonly Catalogue _catalogue;
        private readonly CatalogueRoutes _catalogueRoutes;
        private readonly AccountRoutes _accountRoutes;
        private readonly UserRoutes _userRoutes;

        public ServiceRouter(Catalogue catalogue)
        {
            this._catalogue = catalogue;
            this.Users = new UserStore(catalogue);
            this._catalogueRoutes = new CatalogueRoutes(catalogue);
            this._accountRoutes = new AccountRoutes(this.Users);
            this._userRoutes = new UserRoutes(catalogue, this.Users);
        }

        public UserStore Users { get; private set; }

        public ServiceResponse Handle(ServiceRequest request)
        {
            var first = request.Segment(0);
            if (first == "images")
            {
                return ServiceResponse.Bytes(Images.Png, "image/png");
            }

            if (first == "streams")
            {
                return ServiceResponse.Bytes(Images.SilentMp3, "audio/mpeg");
            }

            if (first == "operatorbilling")
            {
                // The operator's payment page: a form to charge the phone bill; sending it is refused
                // (no credit on the account) and returns to the app's address with that status.
                if (request.Method == "POST")
                {
                    var back = request.Q("returnurl") ?? string.Empty;
                    return new ServiceResponse { Status = HttpStatusCode.Found, Location = back + (back.Contains("?") ? "&" : "?") + "status=insufficientbalance" };
                }

                return ServiceResponse.Text(
                    "<html><body><p>Pay for " + WebUtility.HtmlEncode(request.Q("packageid") ?? string.Empty) + " with your phone bill.</p>"
                    + "<form method=\"post\"><input name=\"msisdn\"/><input type=\"submit\" value=\"Pay\"/></form></body></html>",
                    "text/html; charset=utf-8");
            }

            if (first == "adserver")
            {
                // The advert server's tracking addresses (impressions and play events): answered, and
                // listed by the launcher's `requests`.
                return ServiceResponse.Empty(HttpStatusCode.OK);
            }

            if (request.Version == null)
            {
                return ServiceResponse.Error(HttpStatusCode.NotFound, "unknownapiversion");
            }

            if (string.IsNullOrEmpty(request.Q("client_id")) && string.IsNullOrEmpty(request.Q("token")))
            {
                return ServiceResponse.Error(HttpStatusCode.Forbidden, "credentialsrequired");
            }

            if (first != null && first.Length == 2 && first.All(char.IsLetter))
            {
                if (!this._catalogue.Territories.Contains(first.ToLowerInvariant()))
                {
                    return ServiceResponse.Error(HttpStatusCode.NotFound, "territorynotavailable");
                }

                request.Territory = first.ToLowerInvariant();
                request.Segments.RemoveAt(0);
                first = request.Segment(0);
            }

            switch (first)
            {
                case "search":
                    return this._catalogueRoutes.Search(request);
                case "suggestions":
                    return this._catalogueRoutes.Suggestions(request);
                case "creators":
                    return this._catalogueRoutes.Creators(request);
                case "products":
                    return this._catalogueRoutes.Products(request);
                case "genres":
                    return this._catalogueRoutes.Genres(request);
                case "languages":
                    return this._catalogueRoutes.Languages(request);
                case "mixes":
                    return this._catalogueRoutes.Mixes(request);
                case "radio":
                    return this._catalogueRoutes.Radio(request);
                case "events":
                    return this._catalogueRoutes.Events(request);
                case "views":
                    if (request.Segment(1) == "user")
                    {
                        var slots = new JArray();
                        this._userRoutes.AppRoutes.UserView(
                            (name, content) => slots.Add(new JObject { { "slot", name }, { "content", content } }),
                            request,
                            this.Users.UserForToken(request.BearerToken()),
                            this._userRoutes.RelationshipJson);
                        return ServiceResponse.Json(new JObject { { "slots", slots } });
                    }

                    return this._catalogueRoutes.Views(request);
                case "termsandconditions":
                    return this._userRoutes.AppRoutes.Terms();
                case "authorize":
                    return this._accountRoutes.Authorize(request);
                case "users":
                    return this._userRoutes.Handle(request);
                case "me":
                    var user = this.Users.UserForToken(request.BearerToken());
                    return user == null
                        ? ServiceResponse.Error(HttpStatusCode.Unauthorized, "invalidtoken")
                        : ServiceResponse.Json(new JObject { { "id", user.Id }, { "name", user.Name }, { "territory", user.Territory } });
                case "devices":
                    if (request.Method == "PUT") return ServiceResponse.Empty(HttpStatusCode.Created);
                    return request.Segment(2) == "status"
                        ? ServiceResponse.Json(new JObject { { "status", "devicenotentitledtonmu" } })
                        : ServiceResponse.Json(new JObject { { "territory", request.Territory ?? "gb" }, { "variants", this._catalogue.Data["variants"] } });
                case "clients":
                    return this.ClientVersions(request);
                case "subscriptions":
                    return ServiceResponse.Json(new JObject
                    {
                        { "items", new JArray(((JArray)this._catalogue.Data["offerings"]).Cast<JObject>().Select(o => new JObject
                            {
                                { "id", o["id"] },
                                { "type", o["type"] },
                                { "freetrial", o["freetrial"] },
                                { "price", new JObject { { "value", o["price"] }, { "valueunit", o["currency"] } } },
                                { "duration", new JObject { { "membership", o["membership"] }, { "repeats", !(bool)o["freetrial"] } } }
                            })) }
                    });
                case "logs":
                    return ServiceResponse.Text("logged", "text/plain", HttpStatusCode.Created);
                default:
                    return ServiceResponse.Error(HttpStatusCode.NotFound, "unknownpath");
            }
        }

        /// <summary>
        /// clients/{id}/versions/?version=V: the newer app versions of catalogue "clientversions" ("optional" and
        /// "mandatory", each with a version and a description) than V; 204 when there is none.
        /// </summary>
        private ServiceResponse ClientVersions(ServiceRequest request)
        {
            System.Version current;
            var newer = new JObject();
            var known = this._catalogue.Data["clientversions"] as JObject;
            if (known != null && System.Version.TryParse(request.Q("version") ?? string.Empty, out current))
            {
                foreach (var entry in known.Properties())
                {
                    System.Version offered;
                    if (System.Version.TryParse((string)entry.Value["version"], out offered) && offered > current)
                    {
                        newer[entry.Name] = entry.Value.DeepClone();
                    }
                }
            }

            return newer.Count == 0 ? ServiceResponse.Empty(HttpStatusCode.NoContent) : ServiceResponse.Json(newer);
        }
    }
}
