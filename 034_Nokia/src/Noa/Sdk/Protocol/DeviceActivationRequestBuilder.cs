/*
 * Builds the signed POST that reports this device for activation. GenerateRequestXml gathers the
 * IMEI, SIM codes, hashed MSIN, location and cell data from the NoaEngine singleton, plus the
 * platform's DeviceUniqueId, into one XML body. RestUri adds the engine's activation date in
 * seconds as a query value. GetAuthHeader passes the URI, the method and the same XML pair to the
 * OAuth helper. The engine's device and SIM data must be filled before the body is built.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Security.Cryptography;
using Microsoft.Phone.Info;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Core;
using System.Windows;

namespace Nokia.Noa.Sdk.Protocol
{
    // Builds the device activation request:
    // <deviceActivationRequest>
    //      <deviceInformation>
    //          <mobilePhoneSerialNumber/>
    //          <mcc/>
    //          <mnc/>
    //          <hashedMSIN/>
    //          <networkMCC/>
    //          <networkMNC/>
    //          <customerBehaviour/>
    //          <deviceLanguage/>
    //          <deviceIdentifier/>
    //          <locationAreaCode/>
    //          <cellId/>
    //      </deviceInformation>
    // </deviceActivationRequest>

    internal class DeviceActivationRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Cached on first use, so the activation-date query value stays fixed for the life of this
        /// builder even if the engine's value changes later.
        /// </summary>
        private Uri mRestUri;

        internal KeyValuePair<string, string>  GenerateRequestXml()
        {
            StringBuilder xmlContent = new StringBuilder(1024);
            xmlContent.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            xmlContent.Append("<deviceActivationRequest xmlns=\"http://account.example/schemas/rest/v1_0\">");
            xmlContent.Append("<deviceInformation>");
            xmlContent.Append("<mobilePhoneSerialNumber>");
            // Values are appended without escaping, so they must contain only characters that are
            // valid in XML text.
            xmlContent.Append(NoaEngine.Instance.DeviceData.IMEI);
            xmlContent.Append("</mobilePhoneSerialNumber>");
            xmlContent.Append("<mcc>");
            xmlContent.Append(NoaEngine.Instance.SimData.MCC);
            xmlContent.Append("</mcc>");
            xmlContent.Append("<mnc>");
            xmlContent.Append(NoaEngine.Instance.SimData.MNC);
            xmlContent.Append("</mnc>");
            xmlContent.Append("<hashedMSIN>");
            // The hashed MSIN bytes are sent as base64. A null array makes Convert.ToBase64String
            // throw ArgumentNullException.
            xmlContent.Append(Convert.ToBase64String(NoaEngine.Instance.SimData.HashedMSIN));
            xmlContent.Append("</hashedMSIN>");
            // The network MCC and MNC repeat the SIM values rather than reading a separate network
            // code.
            xmlContent.Append("<networkMCC>" + NoaEngine.Instance.SimData.MCC + "</networkMCC>");
            xmlContent.Append("<networkMNC>" + NoaEngine.Instance.SimData.MNC + "</networkMNC>");
            // Defaults to reminder and changes to first-time-use only when the engine reports
            // IsRunningInCherryApp.
            string customerBehaviour = "reminder";
            if ( NoaEngine.Instance.IsRunningInCherryApp() )
            {
                customerBehaviour = "first-time-use";
            }
            xmlContent.Append("<customerBehaviour>" + customerBehaviour + "</customerBehaviour>");
            xmlContent.Append("<deviceLanguage>" + CultureInfo.CurrentCulture.TwoLetterISOLanguageName + "</deviceLanguage>");
            // DeviceExtendedProperties.GetValue returns an object, which is cast here to a byte
            // array and sent as base64.
            xmlContent.Append("<deviceIdentifier>" + Convert.ToBase64String(((byte[])(DeviceExtendedProperties.GetValue("DeviceUniqueId")))) + "</deviceIdentifier>");
            xmlContent.Append("<locationAreaCode>" + NoaEngine.Instance.SimData.LAC + "</locationAreaCode>");
            xmlContent.Append("<cellId>" + NoaEngine.Instance.SimData.CellId + "</cellId>");
            xmlContent.Append("</deviceInformation>");
            xmlContent.Append("</deviceActivationRequest>");
            return new KeyValuePair<string, string>("XMLContent", xmlContent.ToString());
        }

        internal override string GetAuthHeader()
        {
            // Calls GenerateRequestXml again, so the device and SIM values are read once for the
            // header and again for the body.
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
                mRestUri = new Uri(ClientConfig.ServerUrl + "deviceactivation?activation-date=" 
                    + NoaEngine.Instance.ActivationDateInSeconds());
            }
            return mRestUri;
        }

        internal override string HttpMethod()
        {
            return "POST";
        }
    }
}
