/*
 * Builds the POST to the accounts endpoint that creates a new account from RegistrationData.
 * GenerateRequestXml validates the data and writes, in order, the captcha or service tag, the user
 * fields via FillUserInfoForRegistration, the marketing consent, and the IMEI as phoneActivation.
 * GetAuthHeader passes that body to the header generator, signed with consumer credentials only.
 * Several missing inputs end in ArgumentNullException: null data, an empty email or password,
 * neither captcha text nor service tag, and a null MarketingInfo.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;
using System.Globalization;
using System.Xml.Linq;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;

namespace Nokia.Noa.Sdk.Protocol
{
  class RegistrationRequestBuilder : RequestBuilder
  {
    private Uri mRestUri = null;
    private RegistrationData m_data = null;
    private string m_captchaId = null;
    private string m_serviceTag = null;

    /// <summary>
    /// The captcha id and service tag are passed separately; the captcha text itself comes from
    /// data.CaptchaText.
    /// </summary>
    internal RegistrationRequestBuilder(RegistrationData data,string captchaId,string serviceTag)
    {
      m_data = data;
      m_captchaId = captchaId;
      m_serviceTag = serviceTag;
    }

    internal KeyValuePair<string, string> GenerateRequestXml()
    {
      if (m_data == null)
      {
        throw new ArgumentNullException("Registration Data cannot be null.");
      }

      StringBuilder xmlContent = new StringBuilder(512);
      // Both Email and Password must be non-empty; otherwise the outer else branch throws and
      // nothing is returned.
      if (!string.IsNullOrEmpty(m_data.Email) && !string.IsNullOrEmpty(m_data.Password))                                                                       
      {
        xmlContent.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
        xmlContent.Append("<registrationRequest xmlns=\"http://account-service.example/schemas/rest/v1_0\">");

        // The captcha takes priority over the service tag whenever CaptchaText is non-empty. With
        // a null m_captchaId, the captchaId element is written empty.
        if (!string.IsNullOrEmpty(m_data.CaptchaText))
        {
          xmlContent.Append("<captchaId>" + XmlText(m_captchaId) + "</captchaId>");
          xmlContent.Append("<imageText>" + XmlText(m_data.CaptchaText) + "</imageText>");
        }
        else if (!string.IsNullOrEmpty(m_serviceTag))
        {
          xmlContent.Append("<serviceTag>" + XmlText(m_serviceTag) + "</serviceTag>");
        }
        else 
        {
          throw new ArgumentNullException("Either of the captcha or the serviceTag should be present for signup use case");
        }

        // FillUserInfoForRegistration writes the username, when given, before the user data.
         FillUserInfoForRegistration(ref xmlContent, m_data);

         // A null MarketingInfo throws, but only after the captcha and user elements have been
         // appended to the local builder, which is then discarded.
         if (m_data.MarketingInfo != null)
         {
             xmlContent.Append("<marketingConsent><email>");
             // The consent value is written through ToString and lower-cased using the current
             // culture's rules.
             xmlContent.Append(m_data.MarketingInfo.Email.ToString().ToLower());
             xmlContent.Append("</email>");
             xmlContent.Append("<serviceId>");
             xmlContent.Append(m_data.ServiceId);
             xmlContent.Append("</serviceId></marketingConsent>");
        }
         else
         {
             throw new ArgumentNullException("Marketing consent is a mandatory field.");
         }

        xmlContent.Append("<phoneActivation>" + Nokia.Noa.Sdk.Core.NoaEngine.Instance.DeviceData.IMEI + "</phoneActivation>");

        xmlContent.Append("</registrationRequest>");


      }
      else 
      {
        throw new ArgumentNullException("Both UserName and Password are mandatory fields.");
      }
      return new KeyValuePair<string, string>("XMLContent", xmlContent.ToString());
    }

    /// <summary>
    /// Appends the optional username, then a userData element whose optional children are written
    /// only when non-empty. Password, language and country are always written, and all children
    /// follow the fixed order in the code.
    /// </summary>
    private void FillUserInfoForRegistration(ref StringBuilder xmlContent, RegistrationData data)
    {
        if (!string.IsNullOrEmpty(data.UserName))
        {
            xmlContent.Append("<username>" + XmlText(data.UserName) + "</username>");
        }

        xmlContent.Append("<userData>");

        if (!string.IsNullOrEmpty(data.Mobile))
        {
            xmlContent.Append("<mobile>" + XmlText(data.Mobile) + "</mobile>");
        }


        if (!string.IsNullOrEmpty(data.Email))
        {
            xmlContent.Append("<email>" + XmlText(data.Email) + "</email>");
        }
        // The password is sent as Base64 of its UTF-8 bytes rather than as escaped text, so "abc"
        // becomes "YWJj".
        xmlContent.Append("<password>" + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(data.Password)) + "</password>");

        if (!string.IsNullOrEmpty(data.SecurityQuestion))
        {
            xmlContent.Append("<passwordQuestion>" + XmlText(data.SecurityQuestion) + "</passwordQuestion>");
        }

        if (!string.IsNullOrEmpty(data.SecurityAnswer))
        {
            xmlContent.Append("<passwordAnswer>" + XmlText(data.SecurityAnswer) + "</passwordAnswer>");
        }


        xmlContent.Append("<language>" + System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName + "</language>");

        // The country comes from the SIM when SimData and its CountryCode are present.
        string countryCode = NoaEngine.Instance.SimData == null ? null : NoaEngine.Instance.SimData.CountryCode;
        if (string.IsNullOrEmpty(countryCode))
        {
            //Using CurrentCulture incase CountryCode is null/invalid
            if (CultureInfo.CurrentCulture.Name.Contains("-"))
            {
                //Split will create two elements..element[0] will have say en and element[1] will have GB
                //Keep the country code as GB
                countryCode = CultureInfo.CurrentCulture.Name.Split('-')[1];
            }
            else
            {
                // With no SIM country and a culture name without a hyphen, such as "en", the
                // country falls back to "GB".
                countryCode = "GB";
            }
        }
        xmlContent.Append("<country>" + countryCode + "</country>");

        if (!string.IsNullOrEmpty(data.DateOfBirth))
        {
            xmlContent.Append("<dateOfBirth>" + XmlText(data.DateOfBirth) + "</dateOfBirth>");
        }

        if (!string.IsNullOrEmpty(data.FirstName))
        {
            xmlContent.Append("<firstName>" + XmlText(data.FirstName) + "</firstName>");
        }


        if (!string.IsNullOrEmpty(data.LastName))
        {
            xmlContent.Append("<lastName>" + XmlText(data.LastName) + "</lastName>");
        }

        xmlContent.Append("</userData>");

    }

    /// <summary>
    /// Escapes text for element content through XText and turns null into an empty string, so a
    /// name "A&amp;B" is sent as "A&amp;amp;B".
    /// </summary>
    private static string XmlText(string value)
    {
        return value == null ? string.Empty : new XText(value).ToString();
    }

    //convenient function to create Authorization header used when sending account related http requests.
    internal override string GetAuthHeader()
    {

      // GetAuthHeader runs the same validation through GenerateRequestXml, so invalid data throws
      // here as well.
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
      // The accounts URI is built once per builder and reused.
      if (mRestUri == null)
      {
        mRestUri = new Uri(ClientConfig.ServerUrl + "accounts");
      }
      return mRestUri;
    }
    internal override string HttpMethod()
    {
      return "POST";
    }
  }
}
