/*
 * Carries the fields of an OAuth 2.0 refresh-token grant: a fixed grant_type of "refresh_token",
 * the client credentials, the refresh token and a checkTerms flag that reads "true". Each stored
 * value is URL-encoded once in the constructor, and the getters return those encoded strings
 * unchanged.
 */
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    /// <summary>
    /// <para>Data structure for exchanging the token.</para>
    /// </summary>
    internal class OAuth20RefreshTokenExchangeRequestData
    {
        private readonly string _consumerKey;
        private readonly string _consumerSecret;
        private readonly string _refreshToken;
        /// <summary>
        /// Field initializers run before the constructor body, so this helper is ready when the
        /// constructor encodes the values.
        /// </summary>
        private OAuthHelper _oauthHelper = new OAuthHelper();

        /// <summary>
        /// <para>Default contructor</para>
        /// </summary>
        /// <param name="refreshToken">refreshToken</param>
        /// <param name="consumerKey">consumerKey</param>
        /// <param name="consumerSecret">consumerSecret</param>
        internal OAuth20RefreshTokenExchangeRequestData(string refreshToken, string consumerKey, string consumerSecret)
        {
            this._refreshToken = _oauthHelper.UrlEncode(refreshToken);
            // A null or empty key or secret falls back to the ClientConfig value, which is encoded
            // the same way.
            this._consumerKey = string.IsNullOrEmpty(consumerKey) ? _oauthHelper.UrlEncode(ClientConfig.ConsumerKey) : _oauthHelper.UrlEncode(consumerKey);
            this._consumerSecret = string.IsNullOrEmpty(consumerSecret) ? _oauthHelper.UrlEncode(ClientConfig.ConsumerSecret) : _oauthHelper.UrlEncode(consumerSecret);
        }

        internal string grant_type { get { return "refresh_token"; } }
        internal string client_id { get { return this._consumerKey; } }
        internal string client_secret { get { return this._consumerSecret; } }
        internal string refresh_token { get { return this._refreshToken; } }
        internal string checkTerms { get { return bool.TrueString.ToLower(); } }

    }
}
