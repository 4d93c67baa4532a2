/*
 * Builds the POST that reports the device serial number and SIM data (MCC, MNC, hashed MSIN) to
 * the current account's devices resource. Every value is read from the NoaEngine singleton at the
 * moment the body is built. GetAuthHeader signs with the session account's OAuth 1.0 token and
 * secret and passes the same body to the signature helper. Because it calls GenerateRequestXml
 * itself, device data, SIM data and the session account must all be set before the header is
 * requested.
 */
using System;
using System.Collections.Generic;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Protocol
{
    /// <summary>
    /// Device Information Update Request message.
    /// </summary>
    internal class DeviceInformationUpdateRequestBuilder : RequestBuilder
    {
        private Uri restUri;

        internal KeyValuePair<string, string> GenerateRequestXml()
        {
            //do not localize the XML attributes
            var device = new System.Text.StringBuilder(1024);
            device.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            device.Append("<devicesUpdateRequest xmlns=\"http://account.vendor.example/schemas/rest/v1_0\">");
            device.Append("<deviceInformation>");
            device.Append("<mobilePhoneSerialNumber>");
            device.Append(NoaEngine.Instance.DeviceData.IMEI);
            device.Append("</mobilePhoneSerialNumber>");
            device.Append("<mcc>");
            device.Append(NoaEngine.Instance.SimData.MCC);
            device.Append("</mcc>");
            device.Append("<mnc>");
            device.Append(NoaEngine.Instance.SimData.MNC);
            device.Append("</mnc>");
            device.Append("<hashedMSIN>");
            // HashedMSIN is a byte array written as Base64 text, and Convert.ToBase64String needs
            // it to be non-null.
            device.Append(Convert.ToBase64String(NoaEngine.Instance.SimData.HashedMSIN));
            device.Append("</hashedMSIN>");
            device.Append("</deviceInformation>");
            device.Append("</devicesUpdateRequest>");

            //do not localize the XML attributes
            return new KeyValuePair<String, String>("XMLContent", device.ToString());
        }

        internal override String GetAuthHeader()
        {
            return m_AuthHelper.GenerateOAuthHeader(RestUri(), ClientConfig.ConsumerKey, ClientConfig.ConsumerSecret,
                                                    NoaEngine.Instance.Session.Account.Oauth10Token,
                                                    NoaEngine.Instance.Session.Account.TokenSecret, HttpMethod(),
                                                    m_AuthHelper.GenerateTimeStamp(), m_AuthHelper.GenerateNonce(),
                                                    ClientConfig.OAuthRealm, GenerateRequestXml());
        }

        internal override Uri RestUri()
        {
            // The URI is built once from the AccountId present on the first call and reused
            // afterwards, so a later change of session account does not change where this builder
            // sends.
            if (null == restUri)
            {
                //do not localize the XML attributes
                restUri = new Uri(ClientConfig.ServerUrl + "accounts/" + NoaEngine.Instance.Session.Account.AccountId + "/devices");
            }
            return restUri;
        }

        internal override String HttpMethod()
        {
            return "POST";
        }
    }
}
