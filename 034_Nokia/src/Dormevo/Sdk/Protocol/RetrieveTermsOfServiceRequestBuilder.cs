/*
 * Builds the GET request that asks the server for terms-of-service text in a given language,
 * country and format. The constructor only stores the three values. RestUri assembles and caches
 * the query URL on first use. GetAuthHeader signs that same URL with the client consumer key and
 * secret, with no user token and no body parameters, and uses a fresh timestamp and nonce on each
 * call.
 */
using System;
using System.Collections.Generic;

using Nokia.Dormevo.Sdk.Interface;
using Nokia.Dormevo.Sdk.Utilities;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Dormevo.Sdk.Protocol
{
    internal class RetrieveTermsOfServiceRequestBuilder : RequestBuilder
    {
        private string mCountry;
        private string mLanguage;
        private URLFormat mFormat;
        private Uri mRestUri;


        internal RetrieveTermsOfServiceRequestBuilder(string country, string language, URLFormat format)
        {
            mCountry = country;
            mLanguage = language;
            mFormat = format;
        }

        internal override Uri RestUri()
        {
            // The URL is built once and reused, so later calls, including the one inside
            // GetAuthHeader, see the same string. For example, language "en", country "GB" and
            // URLHtml give ServerUrl + "services/" + SerivceName +
            // "?lang=en&country=GB&format=html". With both values empty and another format, it
            // ends in "?format=text".
            if (mRestUri == null)
            {
                string uri = ClientConfig.ServerUrl + "services/" + ClientConfig.SerivceName + "?";
                if (!string.IsNullOrEmpty(mLanguage))
                {
                    uri += "lang=" + mLanguage + "&";
                }
                if (!string.IsNullOrEmpty(mCountry))
                {
                    uri += "country=" + mCountry + "&";
                }
                // Any format other than URLHtml maps to text.
                uri += "format=" + (mFormat == URLFormat.URLHtml ? "html" : "text");
                
                mRestUri = new Uri(uri);
            }
            return mRestUri;
        }
        
        internal KeyValuePair<string, string> RestMessageBody()
        {
            return new KeyValuePair<string, string>(string.Empty, string.Empty);
        }

        internal override string HttpMethod()
        {
            return "GET";
        }

        internal override string GetAuthHeader()
        {
           return  m_AuthHelper.GenerateOAuthHeader(RestUri(), 
                                       ClientConfig.ConsumerKey, 
                                       ClientConfig.ConsumerSecret, 
                                       null,
                                       null,
                                       HttpMethod(), 
                                       m_AuthHelper.GenerateTimeStamp(), 
                                       m_AuthHelper.GenerateNonce(), 
                                       ClientConfig.OAuthRealm, 
                                       null);
        }
    }
}
