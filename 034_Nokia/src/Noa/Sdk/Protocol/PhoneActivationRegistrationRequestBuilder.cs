/*
 * Builds the signed POST that activates the phone and registers an account in one request. The
 * constructor stores the registration data, a captcha id and a service tag. GenerateRequestXml
 * checks the required inputs and writes either the captcha or the service tag. It then adds device
 * and SIM values from the NoaEngine singleton, lets FillUserInfoForRegistration add the user name
 * and user data, and ends with the marketing consent. Missing email or password, missing both
 * captcha text and service tag, or missing marketing info each end in ArgumentNullException, and
 * the partial XML is discarded.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Security.Cryptography;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Core;
using Microsoft.Phone.Info;
using System.Windows;

namespace Nokia.Noa.Sdk.Protocol
{
    // Builds the phone activation and registration request.
    // It carries either a captcha (captchaId and imageText) or a service tag,
    // followed by the device and SIM information, the optional user name,
    // the user data and the marketing consent:
    //
    // <phoneActivationRegistrationRequest>
    //      <serviceTag/> or <captchaId/><imageText/>
    //      <mobilePhoneSerialNumber/>
    //      <mcc/>
    //      <mnc/>
    //      <hashedMSIN/>
    //      <networkMCC/>
    //      <networkMNC/>
    //      <customerBehaviour/>
    //      <activateDevice/>
    //      <deviceIdentifier/>
    //      <locationAreaCode/>
    //      <cellId/>
    //      <userData>
    //          <mobile/>
    //          <email/>
    //          <password/>
    //          <passwordQuestion/>
    //          <passwordAnswer/>
    //          <language/>
    //          <country/>
    //          <dateOfBirth/>
    //          <firstName/>
    //          <lastName/>
    //      </userData>
    //      <marketingConsent/>
    // </phoneActivationRegistrationRequest>

    internal class PhoneActivationRegistrationRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Built on the first call and reused; the activation date in its query is taken from the
        /// engine at that moment.
        /// </summary>
        private Uri mRestUri;
        private RegistrationData m_data;
        private string m_captchaId;
        private string m_serviceTag;

        /// <summary>
        /// No checks run here. A null data argument surfaces only when GenerateRequestXml runs.
        /// </summary>
        internal PhoneActivationRegistrationRequestBuilder(RegistrationData data, string captchaId, string serviceTag)
        {
            m_data = data;
            m_captchaId = captchaId;
            m_serviceTag = serviceTag;
        }

        internal KeyValuePair<string, string> GenerateRequestXml()
        {
            if (m_data == null)
            {
                // Checked before anything is appended, because every later step reads fields of
                // m_data.
                throw new ArgumentNullException("Registration Data cannot be null.");
            }

            StringBuilder xmlContent = new StringBuilder(1024);

            // Mandatory fields are email, password and marketing consent
            if (!string.IsNullOrEmpty(m_data.Email) && !string.IsNullOrEmpty(m_data.Password))
            {
                xmlContent.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                xmlContent.Append("<phoneActivationRegistrationRequest xmlns=\"http://account.example/schemas/rest/v1_0\">");
                // Add either the captcha or the service tag
                if (!string.IsNullOrEmpty(m_data.CaptchaText))
                {
                    // Captcha text takes precedence: when it is non-empty, the service tag is
                    // ignored even if it is set. The captcha id is taken from the registration
                    // data.
                    xmlContent.Append("<captchaId>" + EscapeXmlText(m_data.CaptchaId) + "</captchaId>");
                    xmlContent.Append("<imageText>" + EscapeXmlText(m_data.CaptchaText) + "</imageText>");
                }
                else if (!string.IsNullOrEmpty(m_serviceTag))
                {
                    xmlContent.Append("<serviceTag>" + EscapeXmlText(m_serviceTag) + "</serviceTag>");
                }
                else
                {
                    // Reached only when both the captcha text and the service tag are null or
                    // empty.
                    throw new ArgumentNullException("Either of the captcha or the serviceTag should be present for signup use case");
                }
                // Device and SIM values are written unescaped, unlike the user-supplied fields, so
                // they must already be valid XML text.
                xmlContent.Append("<mobilePhoneSerialNumber>" + NoaEngine.Instance.DeviceData.IMEI + "</mobilePhoneSerialNumber>");
                xmlContent.Append("<mcc>" + NoaEngine.Instance.SimData.MCC + "</mcc>");
                xmlContent.Append("<mnc>" + NoaEngine.Instance.SimData.MNC + "</mnc>");
                xmlContent.Append("<hashedMSIN>" + Convert.ToBase64String(NoaEngine.Instance.SimData.HashedMSIN) + "</hashedMSIN>");
                xmlContent.Append("<networkMCC>" + NoaEngine.Instance.SimData.MCC + "</networkMCC>");
                xmlContent.Append("<networkMNC>" + NoaEngine.Instance.SimData.MNC + "</networkMNC>");

                string customerBehaviour = "reminder";
                if ( NoaEngine.Instance.IsRunningInCherryApp() )
                {
                    customerBehaviour = "first-time-use";
                }
                xmlContent.Append("<customerBehaviour>" + customerBehaviour + "</customerBehaviour>");
                // activateDevice is true only while the engine reports that the phone is not
                // activated; once IsPhoneActivated returns true, false is sent.
                string activateFlag = "false";
                if (!NoaEngine.Instance.IsPhoneActivated())
                {
                    activateFlag = "true";
                }
                xmlContent.Append("<activateDevice>" + activateFlag + "</activateDevice>");
                // The same base64 DeviceUniqueId value that the device activation body carries.
                xmlContent.Append("<deviceIdentifier>" + Convert.ToBase64String(((byte[])(DeviceExtendedProperties.GetValue("DeviceUniqueId")))) + "</deviceIdentifier>");
                xmlContent.Append("<locationAreaCode>" + NoaEngine.Instance.SimData.LAC + "</locationAreaCode>");
                xmlContent.Append("<cellId>" + NoaEngine.Instance.SimData.CellId + "</cellId>");

                // User name can be left empty and generated at the backend;
                // FillUserInfoForRegistration writes it when given.
                // User data is an optional field and contains information about first name,
                // last name, country, date of birth and also email id 
                FillUserInfoForRegistration(ref xmlContent, m_data);
                // Marketing consent is a compulsory field in the service contract
                if (m_data.MarketingInfo != null)
                {
                    // Only the email consent flag and ServiceId are sent; MarketingInfo.Mobile is
                    // not written. bool.ToString gives True or False, which is lower-cased here to
                    // true or false.
                    xmlContent.Append("<marketingConsent><email>");
                    xmlContent.Append(m_data.MarketingInfo.Email.ToString().ToLower());
                    xmlContent.Append("</email>");
                    xmlContent.Append("<serviceId>");
                    xmlContent.Append(m_data.ServiceId);
                    xmlContent.Append("</serviceId></marketingConsent>");
                }
                else
                {
                    // A null MarketingInfo fails the whole request, even though everything before
                    // it has already been appended.
                    throw new ArgumentNullException("Marketing consent is a mandatory field.");
                }
                xmlContent.Append("</phoneActivationRegistrationRequest>");
            }
            else
            {
                // Reached when either Email or Password is null or empty.
                throw new ArgumentNullException("Both UserName and Password are mandatory fields.");
            }
            
            // The key XMLContent pairs with the body text. GetAuthHeader passes this same pair to
            // the OAuth helper.
            return new KeyValuePair<string, string>("XMLContent", xmlContent.ToString());
        }

        /// <summary>
        /// Replaces the five XML-special characters with entities. The ampersand is replaced first
        /// so that entities made by the later replacements are not escaped again. For example,
        /// a&lt;b&amp;c becomes a&amp;lt;b&amp;amp;c. A null value stays null, and concatenation
        /// writes it as nothing, which gives an empty element.
        /// </summary>
        private static string EscapeXmlText(string value)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;")
                        .Replace("\"", "&quot;").Replace("'", "&apos;");
        }

        /// <summary>
        /// Appends the optional username element and then the userData block to the caller's
        /// builder. Optional fields that are null or empty are left out entirely rather than
        /// written as empty elements. Password, language and country are always written.
        /// </summary>
        void FillUserInfoForRegistration(ref StringBuilder xmlContent, RegistrationData data)
        {
            if (!string.IsNullOrEmpty(data.UserName))
            {
                xmlContent.Append("<username>" + EscapeXmlText(data.UserName) + "</username>");
            }

            xmlContent.Append("<userData>");
            if (!string.IsNullOrEmpty(data.Mobile))
            {
                xmlContent.Append("<mobile>" + EscapeXmlText(data.Mobile) + "</mobile>");
            }

            if(!string.IsNullOrEmpty(data.Email))
            {
                xmlContent.Append("<email>" + EscapeXmlText(data.Email) + "</email>");
            }
            // The password is UTF-8 encoded and then base64 encoded instead of escaped, so abc
            // becomes YWJj. GenerateRequestXml has already made sure it is not empty.
            xmlContent.Append("<password>" + Convert.ToBase64String(Encoding.UTF8.GetBytes(data.Password)) + "</password>");
            // Security question and answer are not mandatory
            if (!string.IsNullOrEmpty(data.SecurityQuestion))
            {
                xmlContent.Append("<passwordQuestion>" + EscapeXmlText(data.SecurityQuestion) + "</passwordQuestion>");
            }
            if(!string.IsNullOrEmpty(data.SecurityAnswer))
            {
                xmlContent.Append("<passwordAnswer>" + EscapeXmlText(data.SecurityAnswer) + "</passwordAnswer>");
            }
            // The language comes from the current culture, not from the registration data.
            xmlContent.Append("<language>" + CultureInfo.CurrentCulture.TwoLetterISOLanguageName + "</language>");
            // Country code is taken from the SIM data. If the SIM data has none,
            // the region of the current culture is used instead
            string countryCode = NoaEngine.Instance.SimData == null ? null : NoaEngine.Instance.SimData.CountryCode;
            // Fallback example: the culture name en-US splits into en and US, so US is sent as the
            // country.
            if (string.IsNullOrEmpty(countryCode))
            {
                //as ISO 3166 defines
                countryCode = CultureInfo.CurrentCulture.Name.Split('-')[1];
            }
            xmlContent.Append("<country>" + EscapeXmlText(countryCode) + "</country>");
            // DateOfBirth is sent as the caller's string; no date format is applied here.
            if (!string.IsNullOrEmpty(data.DateOfBirth))
            {
                xmlContent.Append("<dateOfBirth>" + EscapeXmlText(data.DateOfBirth) + "</dateOfBirth>");
            }
            if (!string.IsNullOrEmpty(data.FirstName))
            {
                xmlContent.Append("<firstName>" + EscapeXmlText(data.FirstName) + "</firstName>");
            }
            if(!string.IsNullOrEmpty(data.LastName))
            {
                xmlContent.Append("<lastName>" + EscapeXmlText(data.LastName) + "</lastName>");
            }
            xmlContent.Append("</userData>");
        }

        internal override string GetAuthHeader()
        {
            // Calls GenerateRequestXml again, so its validation exceptions can also be thrown
            // while the header is being created.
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
                mRestUri = new Uri(ClientConfig.ServerUrl + "phoneactivationregistration?activation-date=" 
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
