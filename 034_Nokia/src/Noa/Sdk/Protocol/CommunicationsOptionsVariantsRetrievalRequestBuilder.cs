/*
 * Builds a POST to the server's "consentqueryvariant" endpoint that asks which marketing-consent
 * variant applies to this device. The body identifies the device and SIM by the IMEI, MCC, MNC and
 * the Base64-encoded hashed MSIN, all read from the NoaEngine singleton. The request is signed
 * with the consumer key and secret alone, with no user token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Microsoft.Phone.Net.NetworkInformation;

namespace Nokia.Noa.Sdk.Protocol
{
    internal class CommunicationsOptionsVariantsRetrievalRequestBuilder : RequestBuilder
    {
        private Uri restUri = null;

        /// <summary>
        /// The values are appended to the XML in this fixed order and are not escaped.
        /// </summary>
        internal KeyValuePair<string, string> GenerateRequestXml()
        {
            StringBuilder streamBuilder = new StringBuilder(512);
            streamBuilder.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            streamBuilder.Append("<consentQueryVariantRequest xmlns=\"http://account.nokia.com/schemas/rest/v1_0\">");
            streamBuilder.Append("<mobilePhoneSerialNumber>");
            streamBuilder.Append(NoaEngine.Instance.DeviceData.IMEI);
            streamBuilder.Append("</mobilePhoneSerialNumber>");
            streamBuilder.Append("<mcc>");
            streamBuilder.Append(NoaEngine.Instance.SimData.MCC);
            streamBuilder.Append("</mcc>");
            streamBuilder.Append("<mnc>");
            streamBuilder.Append(NoaEngine.Instance.SimData.MNC);
            streamBuilder.Append("</mnc>");
            streamBuilder.Append("<hashedMSIN>");
            // HashedMSIN is a byte array; Convert.ToBase64String throws ArgumentNullException if
            // it is null.
            streamBuilder.Append(Convert.ToBase64String(NoaEngine.Instance.SimData.HashedMSIN));
            streamBuilder.Append("</hashedMSIN>");
            streamBuilder.Append("</consentQueryVariantRequest>");

            return new KeyValuePair<string, string>("XMLContent", streamBuilder.ToString());
        }

        /// <summary>
        /// Each call makes a fresh timestamp and nonce, so two calls give different headers for the
        /// same body.
        /// </summary>
        internal override string GetAuthHeader()
        {
            return m_AuthHelper.GenerateOAuthHeader(
            RestUri(),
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

        internal override System.Uri RestUri()
        {
            // The URI is built on first use and then cached.
            if (restUri == null)
            {
                restUri = new Uri(ClientConfig.ServerUrl + "consentqueryvariant");
            }
            return restUri;
        }

        internal override string HttpMethod()
        {
            return "POST";
        }
    }
}
