/*
 * Builds the GET request to tokens/{token} that looks up an OAuth 2.0 token so the server returns
 * the matching OAuth 1.0 token data. The request has no body and is signed with consumer
 * credentials only.
 */
using System;
using System.Collections.Generic;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Protocol
{
    internal class ExchangeOAuth20With10RequestBuilder : RequestBuilder
    {
        private readonly String _token;
        private readonly string _consumerKey;
        private readonly string _consumerSecret;
        private Uri _restUri;

        internal ExchangeOAuth20With10RequestBuilder(String token, string consumerKey, string consumerSecret)
        {
            _token = token;
            // Null or empty consumer key or secret falls back to the ClientConfig defaults.
            _consumerKey = string.IsNullOrEmpty(consumerKey) ? ClientConfig.ConsumerKey : consumerKey;
            _consumerSecret = string.IsNullOrEmpty(consumerSecret) ? ClientConfig.ConsumerSecret : consumerSecret;
        }

        internal KeyValuePair<String, String> GenerateRequestXml()
        {
            return new KeyValuePair<String, String>(string.Empty, string.Empty);
        }

        internal override String GetAuthHeader()
        {
            // Token and token secret are empty strings and the parameter argument is null, so the
            // signature covers only the consumer credentials, URI, method, timestamp, nonce and
            // realm.
            return m_AuthHelper.GenerateOAuthHeader(RestUri(), _consumerKey, _consumerSecret, string.Empty, string.Empty,
                                                    HttpMethod(), m_AuthHelper.GenerateTimeStamp(),
                                                    m_AuthHelper.GenerateNonce(), ClientConfig.OAuthRealm, null);
        }

        internal override Uri RestUri()
        {
            return _restUri ?? (_restUri = new Uri(ClientConfig.ServerUrl + "tokens/" + _token));
        }

        internal override String HttpMethod()
        {
            return "GET";
        }
    }
}
