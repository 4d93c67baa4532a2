/*
 * Builds the POST request that trades a refresh token for a new access token at the provisioning
 * server's oauth2/access_token endpoint. The client credentials travel in the form body, not in a
 * header, so GetAuthHeader returns null and all request data comes from GenerateRequestXml.
 */
using System;
using System.Collections.Generic;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Protocol
{
    internal class ClaimAccessTokenCreationWithRefreshTokenRequestBuilder : RequestBuilder
    {
        private readonly string _consumerKey;
        private readonly string _consumerSecret;
        private readonly String _refreshToken;
        private Uri _restUri;

        internal ClaimAccessTokenCreationWithRefreshTokenRequestBuilder(string refreshToken, string consumerKey, string consumerSecret)
        {
            _refreshToken = refreshToken;
            // An empty or null key or secret falls back to the ClientConfig value, so callers can
            // pass null to use the defaults.
            _consumerKey = string.IsNullOrEmpty(consumerKey) ? ClientConfig.ConsumerKey : consumerKey;
            _consumerSecret = string.IsNullOrEmpty(consumerSecret) ? ClientConfig.ConsumerSecret : consumerSecret;
        }

        internal KeyValuePair<String, String> GenerateRequestXml()
        {
            var requestXmlContent = new System.Text.StringBuilder();
            // Each value goes through Uri.EscapeDataString and a null value becomes an empty
            // string, so a token holding '&' or '=' cannot break the form layout.
            requestXmlContent.Append("grant_type=refresh_token&client_id=" + Uri.EscapeDataString(_consumerKey ?? string.Empty) + "&client_secret=" + Uri.EscapeDataString(_consumerSecret ?? string.Empty) + "&refresh_token=" + Uri.EscapeDataString(_refreshToken ?? string.Empty));
            return new KeyValuePair<String, String>("OAuth2Params", requestXmlContent.ToString());
        }

        internal override String GetAuthHeader()
        {
            return null;
        }

        internal override Uri RestUri()
        {
            return _restUri ?? (_restUri = new Uri(Constants.ProvisioningServerUrl + "oauth2/access_token"));
        }

        internal override String HttpMethod()
        {
            return "POST";
        }

    }

}
