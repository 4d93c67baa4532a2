namespace Nokia.Dormevo.Sdk.Protocol
{
    using System;
    using System.Collections.Generic;

    using Nokia.Dormevo.Sdk.Interface;
    using Nokia.Dormevo.Sdk.Utilities;
    using Nokia.Noa.Sdk.Interface;
    using Nokia.Noa.Sdk.Protocol;
    using Nokia.Noa.Sdk.Utilities;

    /// <summary>
    /// Builds the REST request for retrieving service description.
    /// </summary>
    internal class ServiceDescriptionRetrievalRequestBuilder : RequestBuilder
    {
        // parameters          
        private readonly URLFormat urlFormat;

        private readonly string country;
        private readonly string language;
        /// <summary>
        /// Built on the first RestUri call and cached, as country, language and format are fixed.
        /// </summary>
        private Uri restUri;

        /// <param name="country">The country used to get TOS.</param>
        /// <param name="language">The language used to get TOS.</param>
        /// <param name="format">The format of the HTML language.</param>
        internal ServiceDescriptionRetrievalRequestBuilder(string country, string language, URLFormat format)
        {
            this.country = country;
            this.language = language;
            this.urlFormat = format;
        }

        /// <summary>
        /// Composes service description retrieval request.
        /// </summary>
        /// <returns>The full URI of the RESTful server path.</returns>
        internal override Uri RestUri()
        {
            if (this.restUri == null)
            {
                // Each optional parameter ends with "&", and format is always appended last, so
                // the query never ends in "&". For example, lang "en", no country and URLHtml give
                // "services/<name>?lang=en&format=html".
                string requestUrl = ClientConfig.ServerUrl + @"services/" + ClientConfig.SerivceName + "?";

                if (!string.IsNullOrEmpty(this.language))
                {
                    requestUrl = requestUrl + "lang=" + this.language + "&";
                }

                if (!string.IsNullOrEmpty(this.country))
                {
                    requestUrl = requestUrl + "country=" + this.country + "&";
                }

                // Any value other than URLHtml yields "text".
                requestUrl = requestUrl + "format=" + (this.urlFormat == URLFormat.URLHtml ? "html" : "text");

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
            return new KeyValuePair<string, string>(string.Empty, string.Empty);
        }

        /// <summary>
        /// Gets the http method.
        /// </summary>
        /// <returns>'GET' for the service description request.</returns>
        internal override string HttpMethod()
        {
            return "GET";
        }

        /// <summary>
        /// Generates OAuth header.
        /// </summary>
        /// <returns>OAuth header for service description retrieval</returns>
        internal override string GetAuthHeader()
        {
            // No user is involved. Token and secret are both null, so only the consumer key and
            // secret sign the request.
            return m_AuthHelper.GenerateOAuthHeader(
            this.RestUri(),
            ClientConfig.ConsumerKey,
            ClientConfig.ConsumerSecret,
            null,
            null, // prepare access secret for req.
            this.HttpMethod(),
            m_AuthHelper.GenerateTimeStamp(),
            m_AuthHelper.GenerateNonce(),
            ClientConfig.OAuthRealm,
            null);
        }
    }
}
