/*
 * Builds the POST request for automatic account detection. The body reports the device IMEI, the
 * SIM's MCC and MNC, and the hashed MSIN, all read from the engine each time the body is
 * generated. The hashed MSIN is Base64-encoded. The OAuth header is signed with consumer
 * credentials only, with a new timestamp and nonce on every call. The body is rebuilt inside
 * GetAuthHeader. The URI is the server URL plus "autodetection", cached after first use.
 */
namespace Nokia.Dormevo.Sdk.Protocol
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Nokia.Dormevo.Sdk.Utilities;
    using Nokia.Dormevo.Sdk.Core;
    using Nokia.Noa.Sdk.Protocol;
    using Nokia.Noa.Sdk.Core;
    using Nokia.Noa.Sdk.Utilities;

    internal class AccountOrPreAccountAutoDetectionRequestBuilder : RequestBuilder
    {
        private Uri restUri;

        internal KeyValuePair<string, string> GenerateRequestXml()
        {
            StringBuilder requestXmlInput = new StringBuilder(512);

            requestXmlInput.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            requestXmlInput.Append("<autoDetectionRequest xmlns=\"http://account.example/schemas/rest/v1_0\">");
            requestXmlInput.Append("<mobilePhoneSerialNumber>");
            // Device and SIM values are appended as they are, with no escaping.
            requestXmlInput.Append(NoaEngine.Instance.DeviceData.IMEI);
            requestXmlInput.Append("</mobilePhoneSerialNumber>");
            requestXmlInput.Append("<mcc>");
            requestXmlInput.Append(NoaEngine.Instance.SimData.MCC);
            requestXmlInput.Append("</mcc>");
            requestXmlInput.Append("<mnc>");
            requestXmlInput.Append(NoaEngine.Instance.SimData.MNC);
            requestXmlInput.Append("</mnc>");
            requestXmlInput.Append("<hashedMSIN>");
            // Convert.ToBase64String throws ArgumentNullException when HashedMSIN is null, so a
            // missing hash aborts both body and header generation.
            requestXmlInput.Append(Convert.ToBase64String(NoaEngine.Instance.SimData.HashedMSIN));
            requestXmlInput.Append("</hashedMSIN>");
            requestXmlInput.Append("</autoDetectionRequest>");

            return new KeyValuePair<string, string>("XMLContent", requestXmlInput.ToString());
        }

        internal override string GetAuthHeader()
        {
            // Each call regenerates the body and a fresh timestamp and nonce, so two calls produce
            // different headers.
            return m_AuthHelper.GenerateOAuthHeader(RestUri(), ClientConfig.ConsumerKey, ClientConfig.ConsumerSecret, string.Empty, string.Empty, HttpMethod(), m_AuthHelper.GenerateTimeStamp(), m_AuthHelper.GenerateNonce(),  ClientConfig.OAuthRealm, GenerateRequestXml());
        }

        internal override Uri RestUri()
        {
            if (restUri == null)
            {
                restUri = new Uri(ClientConfig.ServerUrl + "autodetection");
            }

            return restUri;
        }

        internal override string HttpMethod()
        {
            return "POST";
        }
    }
}
