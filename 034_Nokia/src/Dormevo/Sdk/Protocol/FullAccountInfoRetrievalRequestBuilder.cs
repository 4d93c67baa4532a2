namespace Nokia.Dormevo.Sdk.Protocol
{
    using System;
    using System.Collections.Generic;

    using Nokia.Dormevo.Sdk.Core;
    using Nokia.Dormevo.Sdk.Interface;
    using Nokia.Dormevo.Sdk.Utilities;
    using Nokia.Noa.Sdk.Protocol;
    using Nokia.Noa.Sdk.Core;
    using Nokia.Noa.Sdk.Utilities;

    /// <summary>
    /// Builds the REST request for full account info retrieval.
    /// </summary>
    internal class FullAccountInfoRetrievalRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Built once and cached, so a later change of the session's account id does not change
        /// this builder's URI.
        /// </summary>
        private Uri restUri;

        /// <summary>
        /// Composes full account information retrieval request.
        /// </summary>
        /// <returns>The full URI of the RESTful server path.</returns>
        internal override Uri RestUri()
        {
            if (this.restUri == null)
            {
                // Needs a signed-in session. AccountId is read here, and Oauth10Token and
                // TokenSecret are read in GetAuthHeader. The id goes into the path as it stands.
                var requestUrl = ClientConfig.ServerUrl + @"accounts/" + NoaEngine.Instance.Session.Account.AccountId + @"/profile";
                this.restUri = new Uri(requestUrl);
            }

            return this.restUri;
        }

        /// <summary>
        /// Nokia account REST API request body.
        /// </summary>
        /// <returns>Pair for form url encoded content xml.</returns>
        internal KeyValuePair<string, string> RestMessageBody()
        {
            // An empty pair, because this GET carries no body.
            return new KeyValuePair<string, string>(string.Empty, string.Empty);
        }

        /// <summary>
        /// Gets the http method.
        /// </summary>
        /// <returns>'GET' for the account profile request.</returns>
        internal override string HttpMethod()
        {
            return "GET";
        }

        /// <summary>
        /// Generates OAuth header.
        /// </summary>
        /// <returns>OAuth header for account profile request</returns>
        internal override string GetAuthHeader()
        {
            // Signed with the session's access token and secret. The final null means no body
            // parameters join the signature.
            return m_AuthHelper.GenerateOAuthHeader(
            this.RestUri(),
            ClientConfig.ConsumerKey,
            ClientConfig.ConsumerSecret,
            NoaEngine.Instance.Session.Account.Oauth10Token,
            NoaEngine.Instance.Session.Account.TokenSecret, // prepare access secret for req.
            this.HttpMethod(),
            m_AuthHelper.GenerateTimeStamp(),
            m_AuthHelper.GenerateNonce(),
            ClientConfig.OAuthRealm,
            null);
        }
    }
}
