/*
 * Builds the POST that asks the service to send a password-recovery message for a contact. The
 * constructor stores the contact, captcha id, captcha text and service tag. GenerateRequestXml
 * includes either the captcha or the service tag, and GetAuthHeader signs that body with the
 * consumer credentials only.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Protocol
{
    class PasswordRecoveryRequestBuilder : RequestBuilder
    {
        private Uri mRestUri = null;
        private string m_captchaId = null;
        private string m_captchaText = null;
        private string m_serviceTag = null;
        private string m_contact = null;

        internal PasswordRecoveryRequestBuilder(string contact,string captchaText,string captchaId,string serviceTag)
        {
            m_contact = contact;
            m_captchaText = captchaText;
            m_captchaId = captchaId;
            m_serviceTag = serviceTag;
        }

        internal KeyValuePair<string, string> GenerateRequestXml()
        {
            StringBuilder xmlContent = new StringBuilder(256);
            xmlContent.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            xmlContent.Append("<simplifiedSendRecoveryMessageRequest xmlns=\"http://account-service.example/schemas/rest/v1_0\">");

            // The captcha wins whenever its text is non-empty, and the service tag is then
            // ignored. A null captcha id is written as an empty captchaId element.
            if (!string.IsNullOrEmpty(m_captchaText))
            {
                xmlContent.Append("<captchaId>" + XmlText(m_captchaId) + "</captchaId>");
                xmlContent.Append("<imageText>" + XmlText(m_captchaText) + "</imageText>");
            }
            else if (!string.IsNullOrEmpty(m_serviceTag))
            {
                xmlContent.Append("<serviceTag>" + XmlText(m_serviceTag) + "</serviceTag>");
            }
            else
            {
                // Thrown when neither is present. Because GetAuthHeader also builds the body, the
                // same exception surfaces there.
                throw new ArgumentNullException("Either of the captcha or the serviceTag should be present for signup use case");
            }

            // The messageBody element is always sent empty.
            xmlContent.Append("<messageBody></messageBody>");
            xmlContent.Append("</simplifiedSendRecoveryMessageRequest>");
            return new KeyValuePair<string, string>("XMLContent", xmlContent.ToString());
        }

        private static string XmlText(string value)
        {
            // Escapes text for element content through XText, so "a<b&c" becomes "a&lt;b&amp;c";
            // null becomes an empty string.
            return value == null ? string.Empty : new XText(value).ToString();
        }

        //convenient function to create Authorization header used when sending account related http requests.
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
            if (mRestUri == null)
            {
                // m_contact is concatenated into the path as given, so a contact "x" gives
                // ServerUrl + "simplifiedpasswordrecovery/x/send". The URI is cached after the
                // first call.
                mRestUri = new Uri(ClientConfig.ServerUrl + "simplifiedpasswordrecovery/"+m_contact+"/send");
            }
            return mRestUri;
        }
        internal override string HttpMethod()
        {
            return "POST";
        }
    }
}
