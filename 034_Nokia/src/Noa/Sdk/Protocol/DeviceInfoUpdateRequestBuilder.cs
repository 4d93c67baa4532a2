/*
 * Builds the signed POST that reports device details for the signed-in account. GenerateRequestXml
 * gathers the IMEI, SIM and network codes, hashed MSIN, customer behaviour, language, activation
 * flag, device unique id, location area code and cell id into one deviceInformation element.
 * GetAuthHeader signs with the session token and secret, and RestUri puts the account id and
 * activation date into the URL. NoaEngine.Instance.Session.Account must therefore be set before
 * either is called.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;
using System.Globalization;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;

namespace Nokia.Noa.Sdk.Protocol
{
    class DeviceInfoUpdateRequestBuilder : RequestBuilder
    {
        private Uri mRestUri = null;

        internal KeyValuePair<string, string> GenerateRequestXml()
        {
            StringBuilder xmlContent = new StringBuilder(1024);
            xmlContent.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            xmlContent.Append("<devicesUpdateRequest xmlns=\"http://account-service.example/schemas/rest/v1_0\">");

            //DeviceInformation
            xmlContent.Append("<deviceInformation>");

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
            
            // The network codes come from the same SimData MCC and MNC as the elements above, so
            // both pairs always carry equal values.
            xmlContent.Append("<networkMCC>"+NoaEngine.Instance.SimData.MCC+"</networkMCC>");
            xmlContent.Append("<networkMNC>"+NoaEngine.Instance.SimData.MNC+"</networkMNC>");

            // Defaults to "reminder"; only a run for which IsRunningInCherryApp returns true
            // reports "first-time-use".
            string customerBehaviour = "reminder";
            if (NoaEngine.Instance.IsRunningInCherryApp())
            {
                customerBehaviour = "first-time-use";
            }
            xmlContent.Append("<customerBehaviour>" + customerBehaviour + "</customerBehaviour>");

            // This is the two-letter language of the current culture, for example "en" under
            // en-GB.
            xmlContent.Append("<deviceLanguage>" + System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName + "</deviceLanguage>");

            // The flag is the inverse of IsPhoneActivated: an unactivated phone sends "true" and
            // an activated one sends "false".
            string shouldActivateDevice = "false";
            if (!NoaEngine.Instance.IsPhoneActivated())
            {
                shouldActivateDevice = "true";
            }
            xmlContent.Append("<activateDevice>" + shouldActivateDevice + "</activateDevice>");

            // DeviceUniqueId is read as an object and cast to byte[] before Base64 encoding.
            xmlContent.Append("<deviceIdentifier>" + Convert.ToBase64String((byte[])Microsoft.Phone.Info.DeviceExtendedProperties.GetValue("DeviceUniqueId")) + "</deviceIdentifier>");

            xmlContent.Append("<locationAreaCode>"+NoaEngine.Instance.SimData.LAC+"</locationAreaCode>");

            xmlContent.Append("<cellId>"+NoaEngine.Instance.SimData.CellId+"</cellId>");

            xmlContent.Append("</deviceInformation>");

            xmlContent.Append("</devicesUpdateRequest>");

            return new KeyValuePair<string, string>("XMLContent", xmlContent.ToString());

        }

        //convenient function to create Authorization header used when sending account related http requests.
        internal override string GetAuthHeader()
        {

            // Unlike the consent, detection, password-recovery and registration builders, this one
            // signs with the account token and token secret instead of empty strings.
            return m_AuthHelper.GenerateOAuthHeader(RestUri(),
        ClientConfig.ConsumerKey,
        ClientConfig.ConsumerSecret,
        NoaEngine.Instance.Session.Account.Token,
        NoaEngine.Instance.Session.Account.TokenSecret,
        this.HttpMethod(),
        m_AuthHelper.GenerateTimeStamp(),
        m_AuthHelper.GenerateNonce(),
        ClientConfig.OAuthRealm,
        GenerateRequestXml());
        }

        internal override Uri RestUri()
        {
            // The URI is cached on the first call, including the activation date in seconds at
            // that moment. Later calls reuse it even if the account or the date changes.
            if (null == mRestUri)
            {
                mRestUri = new Uri(ClientConfig.ServerUrl + "accounts/" + NoaEngine.Instance.Session.Account.AccountId + "/devices?activation-date=" + NoaEngine.Instance.ActivationDateInSeconds());
            }
            return mRestUri;
        }

        internal override string HttpMethod()
        {
            return "POST";
        }
    }
}
