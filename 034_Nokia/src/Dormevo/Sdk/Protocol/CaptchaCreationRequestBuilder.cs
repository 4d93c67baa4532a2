/*
 * Builds the POST request that asks the server for a new captcha. The body names the language of
 * the current UI culture as a two-letter ISO code. The OAuth header is signed with consumer
 * credentials only and a fresh timestamp and nonce per call, with the body rebuilt inside it. The
 * URI is the server URL plus "captchas", cached after first use.
 */
namespace Nokia.Dormevo.Sdk.Protocol
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using Nokia.Dormevo.Sdk.Utilities;
    using Nokia.Dormevo.Sdk.Interface;
    using Nokia.Noa.Sdk.Protocol;
    using Nokia.Noa.Sdk.Utilities;

    internal class CaptchaCreationRequestBuilder : RequestBuilder
    {
        private Uri restUri;

        internal KeyValuePair<string, string> GenerateRequestXml()
        {
            StringBuilder requestXmlInput = new StringBuilder(512);

            requestXmlInput.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            requestXmlInput.Append("<captchaCreationRequest xmlns=\"http://account.example/schemas/rest/v1_0\">");
            // The culture is read on every call. For example, en-GB gives "en".
            requestXmlInput.Append("<language>" + CultureInfo.CurrentCulture.TwoLetterISOLanguageName + "</language>");
            requestXmlInput.Append("</captchaCreationRequest>");

            return new KeyValuePair<string, string>("XMLContent", requestXmlInput.ToString());
        }

        internal override string GetAuthHeader()
        {
            // Each call rebuilds the body and uses a new timestamp and nonce.
            return m_AuthHelper.GenerateOAuthHeader(RestUri(), ClientConfig.ConsumerKey, ClientConfig.ConsumerSecret, string.Empty, string.Empty, HttpMethod(), m_AuthHelper.GenerateTimeStamp(), m_AuthHelper.GenerateNonce(), ClientConfig.OAuthRealm, GenerateRequestXml());
        }

        internal override Uri RestUri()
        {
            if (restUri == null)
            {
                restUri = new Uri(ClientConfig.ServerUrl + "captchas");
            }

            return restUri;
        }

        internal override string HttpMethod()
        {
            return "POST";
        }
    }
}
