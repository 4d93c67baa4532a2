/*
 * Builds the PUT request that refreshes an access token. The URI is the server URL plus "tokens/"
 * plus the token. The OAuth header is signed with the consumer key and secret together with this
 * token and its secret. A fresh timestamp and nonce are used on every call, and no body is passed.
 */
namespace Nokia.Dormevo.Sdk.Protocol
{
    using System;
    using Nokia.Dormevo.Sdk.Data;
    using Nokia.Dormevo.Sdk.Utilities;
    using Nokia.Dormevo.Sdk.Interface;
    using Nokia.Noa.Sdk.Protocol;
    using Nokia.Noa.Sdk.Utilities;

    internal class AccessTokenRefreshingRequestBuilder : RequestBuilder
    {
        private string _token;
        private string _tokenSecret;
        private Uri _restUri;

        internal AccessTokenRefreshingRequestBuilder(string token, string tokenSecret)
        {
            _token = token;
            _tokenSecret = tokenSecret;
        }

        internal override string GetAuthHeader()
        {
            return m_AuthHelper.GenerateOAuthHeader(RestUri(), ClientConfig.ConsumerKey, ClientConfig.ConsumerSecret, _token, _tokenSecret, HttpMethod(), m_AuthHelper.GenerateTimeStamp(), m_AuthHelper.GenerateNonce(), ClientConfig.OAuthRealm, null);
        }

        internal override Uri RestUri()
        {
            // The URI is built on the first call and cached for the builder's lifetime.
            return _restUri ?? (_restUri = new Uri(ClientConfig.ServerUrl + "tokens/" + _token));
        }

        internal override string HttpMethod()
        {
            return "PUT";
        }
    }
}
