/*
 * Builds the autodetection POST for this device and SIM, whose answer
 * PreAccountDetectionResponseParser reads as a username. The body carries the IMEI, MCC, MNC and
 * Base64 hashed MSIN. GetAuthHeader signs it with the consumer key and secret and with empty token
 * and token-secret values, so no signed-in session is needed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Protocol
{
    class PreAccountDetectionRequestBuilder : RequestBuilder
    {
        private Uri mRestUri = null;

        /// <summary>
        /// Values are read from NoaEngine.Instance on each call. Convert.ToBase64String throws if
        /// HashedMSIN is null.
        /// </summary>
        internal KeyValuePair<string, string> GenerateRequestXml()
        {
            StringBuilder xmlContent = new StringBuilder(512);
            xmlContent.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            xmlContent.Append("<autoDetectionRequest xmlns=\"http://account-service.example/schemas/rest/v1_0\">");

            xmlContent.Append("<mobilePhoneSerialNumber>");
            xmlContent.Append(NoaEngine.Instance.DeviceData.IMEI);
            xmlContent.Append("</mobilePhoneSerialNumber>");

            xmlContent.Append("<mcc>");
            xmlContent.Append(NoaEngine.Instance.SimData.MCC);
            xmlContent.Append("</mcc>");

            xmlContent.Append("<mnc>");
            xmlContent.Append(NoaEngine.Instance.SimData.MNC);
            xmlContent.Append("</mnc>");

            xmlContent.Append("<hashedMSIN>");
            xmlContent.Append(Convert.ToBase64String(NoaEngine.Instance.SimData.HashedMSIN));
            xmlContent.Append("</hashedMSIN>");

            xmlContent.Append("</autoDetectionRequest>");

            return new KeyValuePair<string, string>("XMLContent", xmlContent.ToString());
        }

        internal override string GetAuthHeader()
        {
            // The generated body is passed to the header generator along with the URI and method,
            // as the "XMLContent" pair.
            return m_AuthHelper.GenerateOAuthHeader(RestUri(),
            ClientConfig.ConsumerKey,
            ClientConfig.ConsumerSecret,
             string.Empty,
             string.Empty,
            this.HttpMethod(),
            m_AuthHelper.GenerateTimeStamp(),
            m_AuthHelper.GenerateNonce(),
            ClientConfig.OAuthRealm,
            GenerateRequestXml());
        }

        internal override Uri RestUri()
        {
            // The autodetection URI is built once per builder and reused on every later call.
            if (mRestUri == null)
            {
                mRestUri = new Uri(ClientConfig.ServerUrl + "autodetection");
            }
            return mRestUri;
        }

        internal override string HttpMethod()
        {
            return "POST";
        }
    }
}
