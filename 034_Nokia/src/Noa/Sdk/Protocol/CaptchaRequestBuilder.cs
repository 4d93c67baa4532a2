/*
 * Builds the signed POST that asks the server for a new captcha. GenerateRequestXml writes a small
 * XML body that holds only the device's two-letter language. RestUri points at the captchas
 * resource under the configured server URL. GetAuthHeader passes that URI, the method and the same
 * XML pair to the shared OAuth helper, together with a fresh timestamp and nonce.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Security.Cryptography;
using System.Windows;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Protocol
{
    // Builds the captcha creation request:
    // <captchaCreationRequest>
    //      <language>en</language>
    // </captchaCreationRequest>


    internal class CaptchaRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Built lazily by RestUri and then reused, so the server URL is read only on the first
        /// call for each builder instance.
        /// </summary>
        private Uri mRestUri;

        internal KeyValuePair<string, string> GenerateRequestXml()
        {
            StringBuilder xmlContent = new StringBuilder(512);
            xmlContent.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            xmlContent.Append("<captchaCreationRequest xmlns=\"http://account.example/schemas/rest/v1_0\">");
            // A current culture of en-US gives en here, and the culture is read again on every
            // call.
            xmlContent.Append("<language>" + CultureInfo.CurrentCulture.TwoLetterISOLanguageName + "</language>");
            xmlContent.Append("</captchaCreationRequest>");
            return new KeyValuePair<string, string>("XMLContent", xmlContent.ToString());
        }

        internal override string GetAuthHeader()
        {
            // The XML body is generated again here, along with a new timestamp and nonce, each
            // time a header is requested.
            return m_AuthHelper.GenerateOAuthHeader(RestUri(),
                                                ClientConfig.ConsumerKey,
                                                ClientConfig.ConsumerSecret,
                                                string.Empty,
                                                string.Empty,
                                                HttpMethod(),
											    m_AuthHelper.GenerateTimeStamp(),
											    m_AuthHelper.GenerateNonce(),
											    ClientConfig.OAuthRealm,
                                                GenerateRequestXml());
        }

        internal override Uri RestUri()
        {
            if (mRestUri == null)
            {
                mRestUri = new Uri(ClientConfig.ServerUrl + "captchas");
            }
            return mRestUri;
        }

        internal override string HttpMethod()
        {
            return "POST";
        }
    }
}
