using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal.Authorization;

namespace Nokia.Music.Commands
{
    /// <summary>
    /// Asks the token service for an access token: from an authorisation code, or from a refresh
    /// token when one is set.
    /// </summary>
    internal class GetAuthTokenCommand : JsonMusicClientCommand<Response<TokenResponse>>
    {
        internal const string GrantTypeRefreshToken = "refresh_token";

        internal const string GrantTypeAuthorizationCode = "authorization_code";

        public GetAuthTokenCommand()
        {
            this.Nonce = Guid.NewGuid().ToString("N");
        }

        internal string AuthorizationCode { get; set; }

        internal string ClientId { get; set; }

        internal string ClientSecret { get; set; }

        internal string RefreshToken { get; set; }

        /// <summary>
        /// A one-off value that makes each signed request distinct.
        /// </summary>
        internal string Nonce { get; set; }

        internal virtual string GrantType
        {
            get { return string.IsNullOrEmpty(this.RefreshToken) ? GrantTypeAuthorizationCode : GrantTypeRefreshToken; }
        }

        internal override HttpMethod HttpMethod
        {
            get { return HttpMethod.Post; }
        }

        internal override string ContentType
        {
            get { return "application/x-www-form-urlencoded"; }
        }

        internal override bool RequiresCountryCode
        {
            get { return false; }
        }

        internal override bool UseSecureUri
        {
            get { return true; }
        }

        internal override void AppendUriPath(StringBuilder uri)
        {
            uri.Append("authorize/oauth/token/");
        }

        internal override string BuildRequestBody()
        {
            return this.BuildParams(false);
        }

        internal override Task<Dictionary<string, string>> BuildRequestHeadersAsync()
        {
            return Task.FromResult(new Dictionary<string, string> { { "Authorization", this.ConstructAuthHeader() } });
        }

        /// <summary>
        /// The form fields of the request; forHeader gives the unescaped form the signature is
        /// computed over.
        /// </summary>
        internal virtual string BuildParams(bool forHeader)
        {
            var fields = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("grant_type", this.GrantType)
            };

            if (this.GrantType == GrantTypeRefreshToken)
            {
                fields.Add(new KeyValuePair<string, string>(GrantTypeRefreshToken, this.RefreshToken));
            }
            else
            {
                if (string.IsNullOrEmpty(this.AuthorizationCode))
                {
                    throw new ArgumentNullException("AuthorizationCode", "An authorisation code or a refresh token must be supplied");
                }

                fields.Add(new KeyValuePair<string, string>("code", this.AuthorizationCode));
            }

            return this.ConvertParamsToString(fields, forHeader);
        }

        /// <summary>
        /// Basic credentials of the client id and secret.
        /// </summary>
        internal virtual string ConstructAuthHeader()
        {
            if (string.IsNullOrEmpty(this.ClientId) || string.IsNullOrEmpty(this.ClientSecret))
            {
                throw new ApiCredentialsRequiredException();
            }

            return "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(this.ClientId + ":" + this.ClientSecret));
        }

        /// <summary>
        /// Joins the fields as name=value pairs with '&amp;', escaped for a form body or left as
        /// they are for a signature.
        /// </summary>
        internal string ConvertParamsToString(List<KeyValuePair<string, string>> fields, bool forHeader)
        {
            return string.Join(
                "&",
                fields.Where(f => f.Value != null).Select(f => forHeader
                    ? f.Key + "=" + f.Value
                    : Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)));
        }

        internal override Response<TokenResponse> HandleRawResponse(Response<JObject> rawResponse)
        {
            return this.ItemResponseHandler(rawResponse, TokenResponse.FromJToken);
        }
    }
}
