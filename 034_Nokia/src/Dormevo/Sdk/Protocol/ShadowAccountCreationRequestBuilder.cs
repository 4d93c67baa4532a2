/*
 * Builds the PUT request to ServerUrl plus externalIdentities that creates a shadow account linked
 * to a partner identity. The XML body produced by GenerateRequestXml is also handed to
 * GenerateOAuthHeader. Because of that, any missing required field surfaces as
 * ArgumentNullException when the header is generated. The timestamp and nonce are fixed at
 * construction, so every header from one instance carries the same pair.
 */
namespace Nokia.Dormevo.Sdk.Protocol
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using System.Xml.Linq;

    using Nokia.Dormevo.Sdk.Data;
    using Nokia.Dormevo.Sdk.Utilities;
    using Nokia.Noa.Sdk.Data;
    using Nokia.Noa.Sdk.Protocol;
    using Nokia.Noa.Sdk.Utilities;

    /// <summary>
    /// Builds the REST request for shadow account creation.
    /// </summary>
    internal class ShadowAccountCreationRequestBuilder : RequestBuilder
    {
        private readonly MarketingData _marketingConsent;
        private readonly string _nonce;
        private readonly string _timeStamp;
        private readonly UserDataInput _userData;
        private Uri _restUri;

        private readonly string _externalTokenKey = string.Empty;
        private readonly string _partnerId = string.Empty;
        private bool _sendVerification = true;
        
        internal ShadowAccountCreationRequestBuilder(string partnerId, string externalTokenKey, UserDataInput userData, MarketingData marketingConsent)
        {
            // Captured once here and reused by every GetAuthHeader call on this instance.
            _timeStamp = m_AuthHelper.GenerateTimeStamp();
            _nonce = m_AuthHelper.GenerateNonce();
            
            // partnerId and externalTokenKey are stored unchecked; empty values are rejected only
            // when the body is generated.
            this._partnerId = partnerId;
            this._externalTokenKey = externalTokenKey;
            
            // Only userData is validated at construction; the other required values are checked in
            // GenerateRequestXml.
            if (userData == null)
            {
                throw new ArgumentNullException();
            }

            // The caller's UserDataInput object is modified: its Email is replaced by the
            // punycode-encoded form, which is what ends up in the body.
            userData.Email = Punycode.ConvertPunycode(userData.Email, PunyCodeConverter.Encode);
            this._userData = userData;
            
            // A null marketing consent is accepted here but makes GenerateRequestXml throw.
            this._marketingConsent = marketingConsent;
        }
        
        /// <summary>
        /// Set send verification
        /// </summary>
        internal bool SendVerification
        {
            // Write-only. It defaults to true and must be set before GetAuthHeader or
            // GenerateRequestXml for the body to reflect it.
            set
            {
                this._sendVerification = value;
            }
        }

        /// <summary>
        /// Generates the paramemeter of http form encoded content.
        /// </summary>
        /// <returns>The paramemeter of http form encoded content.</returns>
        internal KeyValuePair<string, string> GenerateRequestXml()
        {
            // Elements are written in a fixed order: partnerID, externalTokenKey, userData (email,
            // then optional firstName, lastName and language, then gender), clientKey,
            // marketingConsent, sendVerification. Missing partnerId, externalTokenKey, email or
            // marketing consent each throw ArgumentNullException, possibly after part of the text
            // has been built.
            var xBuild = new StringBuilder();
            xBuild.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            xBuild.Append("<shadowAccountCreationRequest xmlns=\"http://account.nokia.com/schemas/rest/v1_0\">");

            // partnerID
            if (!string.IsNullOrEmpty(this._partnerId))
            {
                xBuild.Append("<partnerID>" + EscapeXmlText(this._partnerId) + "</partnerID>");    
            }
            else
            {
                throw new ArgumentNullException();
            }

            // externalTokenKey
            if (!string.IsNullOrEmpty(this._externalTokenKey))
            {
                xBuild.Append("<externalTokenKey>" + EscapeXmlText(this._externalTokenKey) + "</externalTokenKey>");
            }
            else
            {
                throw new ArgumentNullException();
            }

            // userData
            if (this._userData != null && !string.IsNullOrEmpty(this._userData.Email))
            {
                xBuild.Append("<userData>");
                xBuild.Append("<email>" + EscapeXmlText(this._userData.Email) + "</email>");
            }
            else
            {
                throw new ArgumentNullException();
            }

            // Optional names and language are left out entirely when null or empty, rather than
            // written as empty elements.
            if (!string.IsNullOrEmpty(this._userData.FirstName))
            {
                xBuild.Append("<firstName>" + EscapeXmlText(this._userData.FirstName) + "</firstName>");
            }

            if (!string.IsNullOrEmpty(this._userData.LastName))
            {
                xBuild.Append("<lastName>" + EscapeXmlText(this._userData.LastName) + "</lastName>");
            }
            
            if (!string.IsNullOrEmpty(this._userData.Language))
            {
                xBuild.Append("<language>" + EscapeXmlText(this._userData.Language) + "</language>");
            }

            // Gender is written as its ToString text in lower case, without escaping.
            xBuild.Append("<gender>" + this._userData.Gender.ToString().ToLower() + "</gender>");
            xBuild.Append("</userData>");

            // clientKey
            xBuild.Append("<clientKey>" + EscapeXmlText(ClientConfig.ConsumerKey) + "</clientKey>");

            // marketingConsent
            if (this._marketingConsent != null)
            {
                xBuild.Append("<marketingConsent><email>");
                // The invariant text is lower-cased, so a Boolean True is written as true.
                xBuild.Append(this._marketingConsent.Email.ToString(CultureInfo.InvariantCulture).ToLower());
                xBuild.Append("</email></marketingConsent>");
            }
            else
            {
                throw new ArgumentNullException();
            }

            // sendVerification
            xBuild.Append("<sendVerification>" + this._sendVerification.ToString(CultureInfo.InvariantCulture).ToLower()
                      + "</sendVerification>");

            xBuild.Append("</shadowAccountCreationRequest>");
            return new KeyValuePair<string, string>("XMLContent", xBuild.ToString());
        }

        internal override string GetAuthHeader()
        {
            // Body generation happens inside this call, so missing required data is caught here.
            // The rethrown ArgumentNullException receives the original exception's full text as
            // its parameter-name argument.
            try
            {
                return m_AuthHelper.GenerateOAuthHeader(
               this.RestUri(),
               ClientConfig.ConsumerKey,
               ClientConfig.ConsumerSecret,
               string.Empty, // prepare access secret for req.
               string.Empty,
               this.HttpMethod(),
               this._timeStamp,
               this._nonce,
               ClientConfig.OAuthRealm,
               new[] { this.GenerateRequestXml() });
            }
            catch (ArgumentNullException e)
            {
                throw new ArgumentNullException(e.ToString());
            }
        }

        internal override Uri RestUri()
        {
            // Built on first use and cached, so a later change to ServerUrl does not affect this
            // instance.
            return this._restUri ?? (this._restUri = new Uri(ClientConfig.ServerUrl + "externalIdentities"));
        }

        internal override string HttpMethod()
        {
            return "PUT";
        }

        /// <summary>
        /// Escapes a value for use as XML element content.
        /// </summary>
        /// <param name="value">The value to escape.</param>
        /// <returns>The escaped text.</returns>
        private static string EscapeXmlText(string value)
        {
            // XText.ToString escapes characters such as < and &, so user text cannot break the
            // surrounding markup; null and empty both become an empty string.
            return string.IsNullOrEmpty(value) ? string.Empty : new XText(value).ToString();
        }
    }
}
