using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Types;

namespace Nokia.Music.Internal.Authorization
{
    /// <summary>
    /// Supplies the signed-in user's credentials to a command: the bearer header, the user id and
    /// the signature of token requests. The credentials come from the settings' provider or, for
    /// clients that set a token themselves, from that token.
    /// </summary>
    internal sealed class OAuth2
    {
        internal const string AuthorizationHeader = "Authorization";

        private readonly IAuthHeaderDataProvider _provider;
        private readonly AuthToken _token;

        public OAuth2(IAuthHeaderDataProvider provider)
        {
            this._provider = provider;
        }

        public OAuth2(AuthToken token)
        {
            this._token = token;
        }

        /// <summary>
        /// The bearer header when a token is held; no headers when none is.
        /// </summary>
        public async Task<Dictionary<string, string>> CreateHeadersAsync()
        {
            var headers = new Dictionary<string, string>();
            string token = null;
            if (this._provider != null)
            {
                token = await this._provider.GetUserTokenAsync().ConfigureAwait(false);
            }
            else if (this._token != null)
            {
                token = this._token.AccessToken;
            }

            if (!string.IsNullOrEmpty(token))
            {
                headers.Add(AuthorizationHeader, "Bearer " + token);
            }

            return headers;
        }

        public async Task<string> GetUserIdAsync()
        {
            if (this._provider != null)
            {
                return await this._provider.GetUserIdAsync().ConfigureAwait(false);
            }

            return this._token == null ? null : this._token.UserId;
        }

        /// <summary>
        /// Signs data with the provider's secret; without a provider there is nothing to sign with.
        /// </summary>
        public string HashForTokenAuthentication(string data)
        {
            if (this._provider == null)
            {
                throw new ApiCredentialsRequiredException("Signing a token request needs an auth header provider");
            }

            return this._provider.HashForTokenAuthentication(data);
        }
    }
}
