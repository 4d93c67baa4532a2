/*
 * Builds the POST request that asks the account service which marketing-consent query variant
 * applies to this device. GenerateRequestXml writes the device IMEI, the SIM MCC and MNC and the
 * Base64 hashed MSIN into one XML body. GetAuthHeader passes that same body, along with the REST
 * URI and method, to the OAuth header generator, signing with the consumer key and secret only.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;
namespace Nokia.Noa.Sdk.Protocol
{
    class ConsentQueryVariantRequestBuilder : RequestBuilder
    {
        private Uri mRestUri = null;
        /// <summary>
        /// The key "XMLContent" names the body for the header generator. The values are read from
        /// NoaEngine.Instance on each call, so the body reflects the current device and SIM data.
        /// </summary>
        internal KeyValuePair<string, string> GenerateRequestXml()
        {
            StringBuilder xmlContent = new StringBuilder(512);
            xmlContent.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            xmlContent.Append("<consentQueryVariantRequest xmlns=\"http://account-service.example/schemas/rest/v1_0\">");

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

            xmlContent.Append("</consentQueryVariantRequest>");

            return new KeyValuePair<string, string>("XMLContent", xmlContent.ToString());
        }

        internal override string GetAuthHeader()
        {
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
            // The URI is built on first use and cached, so a later change to
            // ClientConfig.ServerUrl does not reach this instance.
            if (mRestUri == null)
            {
                mRestUri = new Uri(ClientConfig.ServerUrl + "consentqueryvariant");
            }
            return mRestUri;
        }

        internal override string HttpMethod()
        {
            return "POST";
        }
    }
}
