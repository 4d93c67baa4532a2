// Stand-in for the music service's sign-in and token service.
using System;
using System.Net;
using Newtonsoft.Json.Linq;

namespace MusicService
{
    /// <summary>
    /// authorize/: the sign-in form (GET) and sign-in (POST username, password, answering an
    /// authorisation code or 401; in the browser flow, response_type=code, a redirect to the
    /// client's redirect address with the code and state, or the form again);
    /// authorize/oauth/token/: token grants for a code, a refresh token or an anonymous device.
    /// </summary>
    public sealed class AccountRoutes
    {
        /// <summary>
        /// The redirect address registered for the first-party apps' browser sign-in, used when the
        /// page address names none.
        /// </summary>
        public const string DefaultRedirectUri = "streamapp-auth://login/complete";

        private readonly UserStore _users;

        public AccountRoutes(UserStore users)
        {
            this._users = users;
        }

        public ServiceResponse Authorize(ServiceRequest request)
        {
            if (request.Segment(1) == "oauth" && request.Segment(2) == "token")
            {
                return this.Token(request);
            }

            if (request.Method == "GET")
            {
                return SignInPage(null);
            }

            var form = request.Form();
            var code = this._users.SignIn(form["username"], form["password"]);

            // The browser flow (an app's sign-in page: response_type=code in the page address) ends by
            // redirecting to the client's redirect address with the code and the state; a refused sign-in
            // shows the form again with the reason.
            if (request.Q("response_type") == "code")
            {
                if (code == null)
                {
                    return SignInPage("Wrong username or password.");
                }

                var redirect = request.Q("redirect_uri") ?? DefaultRedirectUri;
                var state = request.Q("state");
                return new ServiceResponse
                {
                    Status = HttpStatusCode.Found,
                    Location = redirect + (redirect.Contains("?") ? "&" : "?") + "code=" + Uri.EscapeDataString(code)
                        + (state != null ? "&state=" + Uri.EscapeDataString(state) : string.Empty)
                };
            }

            if (code == null)
            {
                return ServiceResponse.Error(HttpStatusCode.Unauthorized, "invalidcredentials");
            }

            return ServiceResponse.Json(new JObject { { "code", code } });
        }

        private static ServiceResponse SignInPage(string message)
        {
            return ServiceResponse.Text(
                "<html><body>" + (message != null ? "<p id=\"error\">" + message + "</p>" : string.Empty)
                + "<form method=\"post\"><input name=\"username\"/><input name=\"password\" type=\"password\"/><input type=\"submit\"/></form></body></html>",
                "text/html; charset=utf-8");
        }

        private ServiceResponse Token(ServiceRequest request)
        {
            if (request.Method != "POST")
            {
                return ServiceResponse.Error(HttpStatusCode.MethodNotAllowed, "methodnotallowed");
            }

            var client = request.BasicCredentials();
            if (client == null || string.IsNullOrEmpty(client[0]) || string.IsNullOrEmpty(client[1]))
            {
                return ServiceResponse.Error(HttpStatusCode.Unauthorized, "invalid_client");
            }

            var form = request.Form();
            var grantType = form["grant_type"] ?? string.Empty;
            TokenGrant grant;
            if (grantType == "authorization_code")
            {
                grant = this._users.GrantForCode(form["code"], form["scope"]);
            }
            else if (grantType == "refresh_token")
            {
                grant = this._users.GrantForRefresh(form["refresh_token"]);
            }
            else if (grantType == "client_credentials")
            {
                // A token for the client itself: no user, only the scopes asked for.
                grant = this._users.GrantClient(form["scope"]);
            }
            else if (grantType.EndsWith(":anonid", StringComparison.Ordinal))
            {
                if (string.IsNullOrEmpty(form["deviceid"]))
                {
                    return ServiceResponse.Error(HttpStatusCode.BadRequest, "invalid_request");
                }

                grant = this._users.GrantAnonymous(form["deviceid"], form["scope"], request.Territory ?? "gb");
            }
            else
            {
                return ServiceResponse.Error(HttpStatusCode.BadRequest, "unsupported_grant_type");
            }

            if (grant == null)
            {
                return ServiceResponse.Error(HttpStatusCode.BadRequest, "invalid_grant");
            }

            var user = this._users.Find(grant.UserId);
            return ServiceResponse.Json(new JObject
            {
                { "access_token", grant.AccessToken },
                { "refresh_token", grant.RefreshToken },
                { "token_type", "bearer" },
                { "expires_in", UserStore.TokenLifetimeSeconds },
                { "userid", grant.UserId },
                { "territory", user != null ? user.Territory : request.Territory ?? "gb" },
                { "scope", grant.Scope }
            });
        }
    }
}
