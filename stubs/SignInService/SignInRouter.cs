// Stand-in for the sign-in service's REST interface: answers the requests the SDK builds.
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace SignInService
{
    /// <summary>
    /// The routes (paths under the service address):
    /// POST rest/1.0/tokens (digest credentials, or a stored token renewed), GET rest/1.0/tokens/{t}/oauth20,
    /// PUT rest/1.0/tokens/{t} (refresh), GET rest/1.0/tokens/{accessToken} (OAuth 2.0 to 1.0),
    /// GET rest/1.0/accounts/{id}/profile (OAuth 1.0 signed, or with an OAuth 2.0 bearer token for "@me"), PUT rest/1.0/accounts/{id}/devices, POST rest/1.0/terms/{id},
    /// GET rest/1.0/services/{name}, POST rest/1.0/autodetection (never detects), POST oauth2/access_token (password and refresh_token grants),
    /// GET federation/prov/provisioning, GET legal/terms and legal/privacy (the documents named by the service
    /// answer), HEAD (server time).
    /// Wrong credentials, like unknown, forged or expired tokens, are refused with 403 notAuthorized; an unknown
    /// client or a bad signature (when clients are listed) with 401.
    /// </summary>
    public sealed class SignInRouter
    {
        private static readonly IdnMapping Idn = new IdnMapping();

        private readonly AccountStore _accounts;
        private readonly TokenIssuer _tokens;
        private readonly Func<string> _baseAddress;

        public SignInRouter(AccountStore accounts, TokenIssuer tokens, Func<string> baseAddress)
        {
            this._accounts = accounts;
            this._tokens = tokens;
            this._baseAddress = baseAddress;
        }

        public ServiceResponse Handle(ServiceRequest request)
        {
            if (request.Method == "HEAD")
            {
                return ServiceResponse.Empty();
            }
            if (request.Is("POST", "rest", "1.0", "tokens"))
            {
                return this.CreateToken(request);
            }
            if (request.Is("GET", "rest", "1.0", "tokens", "*", "oauth20"))
            {
                return this.ExchangeForOAuth20(request, request.Segments[3]);
            }
            if (request.Is("PUT", "rest", "1.0", "tokens", "*"))
            {
                return this.RefreshToken(request, request.Segments[3]);
            }
            if (request.Is("GET", "rest", "1.0", "tokens", "*"))
            {
                return this.ExchangeForOAuth10(request, request.Segments[3]);
            }
            if (request.Is("GET", "rest", "1.0", "accounts", "*", "profile") && request.BearerToken != null)
            {
                // The OAuth 2.0 clients (Windows SDK) read the profile in its newer form.
                TokenGrant bearer = this._tokens.Read(request.BearerToken, TokenGrant.AccessToken);
                SignInAccount owner = bearer == null ? null : this._accounts.FindById(bearer.AccountId);
                if (owner == null || (request.Segments[3] != "@me" && request.Segments[3] != owner.AccountId))
                {
                    return NotAuthorized("The access token is not valid for this account.");
                }
                return ServiceResponse.Xml(Replies.ProfileWithUser(owner));
            }
            if (request.Is("GET", "rest", "1.0", "accounts", "*", "profile"))
            {
                return this.WithAccountToken(request, request.Segments[3], account => ServiceResponse.Xml(Replies.Profile(account)));
            }
            if (request.Is("PUT", "rest", "1.0", "accounts", "*", "devices"))
            {
                return this.WithAccountToken(request, request.Segments[3], account => ServiceResponse.Empty());
            }
            if (request.Is("POST", "rest", "1.0", "terms", "*"))
            {
                return this.WithAccountToken(request, request.Segments[3], account =>
                {
                    this._accounts.AcceptTerms(account);
                    return ServiceResponse.Empty();
                });
            }
            if (request.Is("GET", "rest", "1.0", "services", "*"))
            {
                return this.CheckClient(request, string.Empty) ?? ServiceResponse.Xml(Replies.Service(this._baseAddress(), request.Segments[3],
                    request.QueryValue("lang"), request.QueryValue("country"), request.QueryValue("format")));
            }
            if (request.Is("POST", "rest", "1.0", "autodetection"))
            {
                // Account detection by SIM and device: the stand-in ties no device to an account.
                return this.CheckClient(request, string.Empty) ?? ServiceResponse.Xml(Replies.Error("userNotFound", "No account is known for this device."), 404);
            }
            if (request.Is("POST", "oauth2", "access_token"))
            {
                return this.OAuth20AccessToken(request);
            }
            if (request.Is("GET", "legal", "terms") || request.Is("GET", "legal", "privacy"))
            {
                // The documents the service answer points at (see Replies.Service).
                string title = request.Segments[1] == "terms" ? "Terms of service" : "Privacy policy";
                return new ServiceResponse(200, "text/html; charset=utf-8", "<html><body><h1>" + title + "</h1><p>Sign-in service stand-in: no terms apply.</p></body></html>");
            }
            if (request.Is("GET", "federation", "prov", "provisioning"))
            {
                return ServiceResponse.Xml(Replies.ProvisioningData(request.QueryValue("dataVersion") ?? "1"));
            }
            return ServiceResponse.Xml(Replies.Error("resourceNotFound", "No such resource: " + request.Url.AbsolutePath), 404);
        }

        /// <summary>
        /// Token creation: with a digestAuth element the user's credentials are checked (digest = Base64(SHA-1(nonce +
        /// created + validator)), validator = Base64(SHA-1("/accounts/" + name + "/" + password))); without one the
        /// request renews the token it is signed with.
        /// </summary>
        private ServiceResponse CreateToken(ServiceRequest request)
        {
            XElement root;
            try
            {
                root = XDocument.Parse((request.FormValue("XMLContent") ?? string.Empty).TrimStart('\uFEFF')).Root;
            }
            catch (System.Xml.XmlException)
            {
                return ServiceResponse.Xml(Replies.Error("invalidMessageFormat", "The request body is no token creation request."), 400);
            }

            XElement digestAuth = root.Elements().FirstOrDefault(e => e.Name.LocalName == "digestAuth");
            if (digestAuth == null)
            {
                string token = request.OAuthValue("oauth_token");
                return this.WithToken(request, token, TokenGrant.OAuth10, (account, grant) =>
                {
                    TokenGrant renewed = this._tokens.Issue(TokenGrant.OAuth10, account.AccountId, this._accounts.TtlOf(account));
                    return ServiceResponse.Xml(Replies.TokenCreation(account, renewed, this._tokens.SecretOf(renewed.Token)));
                });
            }

            ServiceResponse refused = this.CheckClient(request, string.Empty);
            if (refused != null)
            {
                return refused;
            }
            string name = WebUtility.HtmlDecode(Child(digestAuth, "username"));
            string nonce = Child(digestAuth, "nonce");
            string created = Child(digestAuth, "created");
            string digest = WebUtility.HtmlDecode(Child(digestAuth, "digest"));
            SignInAccount found = this._accounts.Find(name);
            if (found == null || nonce == null || created == null || digest == null
                || !FixedEquals(digest, Digest(nonce, created, Validator(name, found.Password))))
            {
                return InvalidCredentials();
            }

            TokenGrant grant = this._tokens.Issue(TokenGrant.OAuth10, found.AccountId, this._accounts.TtlOf(found));
            return ServiceResponse.Xml(Replies.TokenCreation(found, grant, this._tokens.SecretOf(grant.Token)));
        }

        private ServiceResponse ExchangeForOAuth20(ServiceRequest request, string token)
        {
            if (request.OAuthValue("oauth_token") != token)
            {
                return NotAuthorized("The request is not signed with the token it names.");
            }
            return this.WithToken(request, token, TokenGrant.OAuth10, (account, grant) =>
            {
                TokenGrant access = this._tokens.Issue(TokenGrant.AccessToken, account.AccountId, grant.TimeToLiveSeconds);
                TokenGrant refresh = this._tokens.Issue(TokenGrant.RefreshToken, account.AccountId, 30 * 86400);
                return ServiceResponse.Xml(Replies.OAuth20Exchange(access, refresh));
            });
        }

        private ServiceResponse RefreshToken(ServiceRequest request, string token)
        {
            if (request.OAuthValue("oauth_token") != token)
            {
                return NotAuthorized("The request is not signed with the token it names.");
            }
            return this.WithToken(request, token, TokenGrant.OAuth10, (account, grant) =>
            {
                TokenGrant renewed = this._tokens.Issue(TokenGrant.OAuth10, account.AccountId, this._accounts.TtlOf(account));
                return ServiceResponse.Xml(Replies.TokenRefresh(renewed, this._tokens.SecretOf(renewed.Token)));
            });
        }

        /// <summary>An OAuth 2.0 access token named in the path is answered with a new OAuth 1.0 token of its account.</summary>
        private ServiceResponse ExchangeForOAuth10(ServiceRequest request, string accessToken)
        {
            ServiceResponse refused = this.CheckClient(request, string.Empty);
            if (refused != null)
            {
                return refused;
            }
            TokenGrant grant = this._tokens.Read(accessToken, TokenGrant.AccessToken);
            SignInAccount account = grant == null ? null : this._accounts.FindById(grant.AccountId);
            if (account == null)
            {
                return NotAuthorized("The access token is not valid.");
            }
            TokenGrant issued = this._tokens.Issue(TokenGrant.OAuth10, account.AccountId, grant.TimeToLiveSeconds);
            return ServiceResponse.Xml(Replies.TokenInfoResponse(account, issued, this._tokens.SecretOf(issued.Token)));
        }

        private ServiceResponse OAuth20AccessToken(ServiceRequest request)
        {
            string clientId = request.FormValue("client_id");
            bool checkedClients;
            ClientApp client = this._accounts.FindClient(clientId, out checkedClients);
            if (checkedClients && (client == null || client.Secret != request.FormValue("client_secret")))
            {
                return ServiceResponse.Form(Replies.OAuth20Error("invalid_client", "client authentication failed"), 401);
            }

            SignInAccount account;
            string grantType = request.FormValue("grant_type");
            if (grantType == "password")
            {
                string name = request.FormValue("username");
                account = this._accounts.Find(name);
                if (account == null || account.Password != request.FormValue("password"))
                {
                    return ServiceResponse.Form(Replies.OAuth20Error("invalid_grant", "invalid credentials provided"), 400);
                }
            }
            else if (grantType == "refresh_token")
            {
                TokenGrant refresh = this._tokens.Read(request.FormValue("refresh_token"), TokenGrant.RefreshToken);
                account = refresh == null ? null : this._accounts.FindById(refresh.AccountId);
                if (account == null)
                {
                    return ServiceResponse.Form(Replies.OAuth20Error("invalid_grant", "invalid refresh_token"), 400);
                }
            }
            else
            {
                return ServiceResponse.Form(Replies.OAuth20Error("unsupported_grant_type", "unsupported grant type"), 400);
            }

            TokenGrant access = this._tokens.Issue(TokenGrant.AccessToken, account.AccountId, this._accounts.TtlOf(account));
            TokenGrant refreshToken = this._tokens.Issue(TokenGrant.RefreshToken, account.AccountId, 30 * 86400);
            return ServiceResponse.Form(Replies.OAuth20Token(account, access, refreshToken));
        }

        /// <summary>Runs the action for a request signed with a valid token of the account named in the path.</summary>
        private ServiceResponse WithAccountToken(ServiceRequest request, string accountId, Func<SignInAccount, ServiceResponse> action)
        {
            return this.WithToken(request, request.OAuthValue("oauth_token"), TokenGrant.OAuth10, (account, grant) =>
                account.AccountId == accountId || accountId == "@me" ? action(account) : NotAuthorized("The token belongs to another account."));
        }

        private ServiceResponse WithToken(ServiceRequest request, string token, string kind, Func<SignInAccount, TokenGrant, ServiceResponse> action)
        {
            TokenGrant grant = this._tokens.Read(token, kind);
            SignInAccount account = grant == null ? null : this._accounts.FindById(grant.AccountId);
            if (account == null)
            {
                return NotAuthorized("The token is not valid or has expired.");
            }
            return this.CheckClient(request, this._tokens.SecretOf(token)) ?? action(account, grant);
        }

        /// <summary>Null when the client may call (clients unchecked, or known and the signature matches), else the 401 answer.</summary>
        private ServiceResponse CheckClient(ServiceRequest request, string tokenSecret)
        {
            bool checkedClients;
            ClientApp client = this._accounts.FindClient(request.OAuthValue("oauth_consumer_key"), out checkedClients);
            if (!checkedClients)
            {
                return null;
            }
            if (client == null || !OAuthSignature.IsValid(request, client.Secret, tokenSecret))
            {
                return ServiceResponse.Xml(Replies.Error("notAuthorized", "Unknown client or bad signature."), 401);
            }
            return null;
        }

        /// <summary>
        /// A refused digest sign-in. The SDK reads it as E_NOT_AUTHORIZED, the status its sign-in screens answer with the
        /// wrong-credentials message (E_INVALID_CREDENTIALS, from "invalidCredentails", is not one they handle).
        /// </summary>
        private static ServiceResponse InvalidCredentials()
        {
            return ServiceResponse.Xml(Replies.Error("notAuthorized", "Invalid user name or password."), 403);
        }

        private static ServiceResponse NotAuthorized(string text)
        {
            return ServiceResponse.Xml(Replies.Error("notAuthorized", text), 403);
        }

        private static string Child(XElement parent, string localName)
        {
            XElement child = parent.Elements().FirstOrDefault(e => e.Name.LocalName == localName);
            return child == null ? null : child.Value;
        }

        /// <summary>Base64(SHA-1("/accounts/" + name + "/" + password)), the name's domain part in its ASCII (IDNA) form.</summary>
        public static string Validator(string name, string password)
        {
            int at = name.LastIndexOf('@');
            string local = at >= 0 ? name.Substring(0, at + 1) : string.Empty;
            string domain = at >= 0 ? name.Substring(at + 1) : name;
            if (domain.Length > 0)
            {
                try
                {
                    domain = Idn.GetAscii(domain);
                }
                catch (ArgumentException)
                {
                    domain = at >= 0 ? name.Substring(at + 1) : name;
                }
            }
            byte[] data = Encoding.UTF8.GetBytes("/accounts/" + local + domain + "/" + (password ?? string.Empty));
            return Convert.ToBase64String(SHA1.HashData(data));
        }

        public static string Digest(string nonce, string created, string validator)
        {
            return Convert.ToBase64String(SHA1.HashData(Encoding.UTF8.GetBytes(nonce + created + validator)));
        }

        private static bool FixedEquals(string a, string b)
        {
            return CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(a), Encoding.UTF8.GetBytes(b));
        }
    }
}
