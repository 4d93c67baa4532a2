/*
 * Builds the GET request to tokens/{token}/oauth20 that exchanges an OAuth 1.0 token for an OAuth
 * 2.0 token. The request has no body, and the token and secret given to the constructor both form
 * the URI and sign the OAuth header.
 */
using System;
using System.Collections.Generic;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Protocol
{
    /// <summary>
    /// Exchange OAuth1.0 token with OAuth2 token.
    /// </summary>
    internal class ExchangingOAuth1_0With2_0RequestBuilder : RequestBuilder
    {
        private readonly String _token;
        private readonly String _tokenSecret;
        private Uri _restUri;

        internal ExchangingOAuth1_0With2_0RequestBuilder(String token, String tokenSecret)
        {
            _token = token;
            _tokenSecret = tokenSecret;
        }

        internal KeyValuePair<String, String> GenerateRequestXml()
        {
            return new KeyValuePair<String, String>(string.Empty, string.Empty);
        }

        internal override String GetAuthHeader()
        {
            // Signed with the client's consumer credentials plus the token pair being exchanged,
            // with an empty parameter array because nothing is sent in the body.
            return m_AuthHelper.GenerateOAuthHeader(RestUri(), ClientConfig.ConsumerKey, ClientConfig.ConsumerSecret, _token,
                                                    _tokenSecret, HttpMethod(), m_AuthHelper.GenerateTimeStamp(),
                                                    m_AuthHelper.GenerateNonce(), ClientConfig.OAuthRealm, new KeyValuePair<String, String>[] { });
        }

        internal override Uri RestUri()
        {
            //do not localize the XML attributes
            return _restUri ?? (_restUri = new Uri(ClientConfig.ServerUrl + "tokens/" + _token + "/oauth20"));
        }

        internal override String HttpMethod()
        {
            return "GET";
        }
    }
}
