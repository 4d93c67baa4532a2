namespace Nokia.Dormevo.Sdk.Protocol
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Xml.Linq;

    using Nokia.Dormevo.Sdk.Utilities;
    using Nokia.Noa.Sdk.Protocol;
    using Nokia.Noa.Sdk.Utilities;

    /// <summary>
    /// Builds the REST request for sending password recovery message.
    /// </summary>
    internal class PasswordRecoveryMessageSendingRequestBuilder : RequestBuilder
    {

        // Account identification: username, mobile or email
        private readonly string _contact;

        // Security code validation test with captcha
        private readonly string _captchaText;

        // Security code validation test with captcha
        private readonly string _captchaId;

        // Service tag
        private readonly string _serviceTag;
        private Uri restUri;

        /// <param name="contact">The username, email or mobile used to construct rest url.</param>
        /// <param name="captchaText">The captcha text from user.</param>
        /// <param name="captchaId">The captcha id from server.</param>
        /// <param name="serviceTag">The service tag from user.</param>
        internal PasswordRecoveryMessageSendingRequestBuilder(string contact, string captchaText, string captchaId, string serviceTag)
        {
            // The contact is Punycode-encoded once here, so the URI path carries the ASCII form.
            this._contact = Punycode.ConvertPunycode(contact, PunyCodeConverter.Encode);
            this._captchaText = captchaText;
            this._captchaId = captchaId;
            this._serviceTag = serviceTag;
        }

        /// <summary>
        /// Generates the paramemeter of http form encoded content.
        /// </summary>
        /// <returns>The paramemeter of http form encoded content.</returns>
        internal KeyValuePair<string, string> GenerateRequestXml()
        {
            var xBuild = new StringBuilder(256);
            xBuild.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            xBuild.Append("<simplifiedSendRecoveryMessageRequest xmlns=\"http://account.nokia.com/schemas/rest/v1_0\">");
            // Captcha text decides the branch. With it, captchaId and imageText are sent and
            // serviceTag is left out. Without it, only serviceTag is sent, as an empty element
            // when null.
            if (!string.IsNullOrEmpty(this._captchaText))
            {
                xBuild.Append("<captchaId>" + EscapeXmlText(this._captchaId) + "</captchaId>");
                xBuild.Append("<imageText>" + EscapeXmlText(this._captchaText) + "</imageText>");
            }
            else
            {
                xBuild.Append("<serviceTag>" + EscapeXmlText(this._serviceTag) + "</serviceTag>");
            }

            // An empty messageBody element is always included.
            xBuild.Append("<messageBody></messageBody>");
            xBuild.Append("</simplifiedSendRecoveryMessageRequest>");
            // The "XMLContent" pair is also passed to the signer, so the body is part of the OAuth
            // signature.
            return new KeyValuePair<string, string>("XMLContent", xBuild.ToString());
        }

        /// <summary>
        /// Signed with consumer credentials only, using an empty token and secret. The body is
        /// rebuilt on each call, and all its inputs are readonly.
        /// </summary>
        internal override string GetAuthHeader()
        {
            return m_AuthHelper.GenerateOAuthHeader(
               this.RestUri(),
               ClientConfig.ConsumerKey,
               ClientConfig.ConsumerSecret,
               string.Empty, // prepare access secret for req.
               string.Empty,
               this.HttpMethod(),
               m_AuthHelper.GenerateTimeStamp(),
               m_AuthHelper.GenerateNonce(),
               ClientConfig.OAuthRealm,
               new[] { this.GenerateRequestXml() });
        }

        /// <summary>
        /// Composes password recovery message sending request.
        /// </summary>
        /// <returns>The full URI of the RESTful server path.</returns>
        internal override Uri RestUri()
        {
            if (this.restUri == null)
            {
                // Built from the encoded contact on the first call and cached afterwards.
                this.restUri = new Uri(ClientConfig.ServerUrl + "simplifiedpasswordrecovery/" + this._contact + "/send");
            }

            return this.restUri;
        }

        /// <summary>
        /// Gets the http method.
        /// </summary>
        /// <returns>POST method go with the api: account-password-recovery.</returns>
        internal override string HttpMethod()
        {
            return "POST";
        }

        /// <summary>
        /// Escapes a value for use as XML element content.
        /// </summary>
        /// <param name="value">The value to escape.</param>
        /// <returns>The escaped text.</returns>
        private static string EscapeXmlText(string value)
        {
            // XText escapes &, < and > for element content. Null or empty input gives an empty
            // string.
            return string.IsNullOrEmpty(value) ? string.Empty : new XText(value).ToString();
        }
    }
}
