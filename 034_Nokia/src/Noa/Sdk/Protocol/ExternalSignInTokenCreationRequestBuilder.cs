/*
 * Builds the signed POST to externalIdentities/{partnerID}/tokenCreation that asks for a sign-in
 * token for an external partner identity. The login ID is Punycode-encoded once in the
 * constructor. The XML body is rebuilt on each GenerateRequestXml call, which GetAuthHeader also
 * makes so the body takes part in the OAuth signature. Validation happens while the body is built,
 * so a missing partner ID, login ID, password or partner information list raises
 * ArgumentNullException from either method. CheckTerms may be set between construction and
 * sending.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Protocol
{
    /// <summary>
    /// External sign-in token creation request message.
    /// </summary>
    internal class ExternalSignInTokenCreationRequestBuilder : RequestBuilder
    {

        private readonly string loginId;
        private readonly string partnerID;
        private readonly List<KeyValuePair<string, string>> partnerInformation;
        private readonly string password;
        private bool checkTerms;
        private Uri restUri;

        internal ExternalSignInTokenCreationRequestBuilder(string partnerID, string loginID, string password, 
            List<KeyValuePair<string, string>> partnerInfo)
        {

            this.partnerID = partnerID;
            // The encoded form is what gets validated and sent, so the emptiness check in
            // GenerateRequestXml applies after encoding.
            loginId = Punycode.ConvertPunycode(loginID, PunyCodeConverter.Encode);
            this.password = password;
            partnerInformation = partnerInfo;
            // Terms checking defaults to true unless a caller turns it off through CheckTerms.
            checkTerms = true;
        }

        /// <summary>
        /// Write-only: callers can change the flag but cannot read it back.
        /// </summary>
        internal bool CheckTerms
        {
            set { checkTerms = value; }
        }

        internal KeyValuePair<String, String> GenerateRequestXml()
        {

            //do not localize the XML attributes
            var request = new StringBuilder(512);
            request.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            request.Append("<externalSignInTokenCreationRequest xmlns=\"http://account.vendor.example/schemas/rest/v1_0\">");
            
            // Elements are written in a fixed order: partnerId, loginId, password, any
            // partnerInformation entries, then checkTerms.
            if(!string.IsNullOrEmpty(partnerID))
            {
            request.Append("<partnerId>" + EscapeXmlText(partnerID) + "</partnerId>");
            }
            else 
            {
                throw new ArgumentNullException("PartnerID cannot be null");
            }

            if(!string.IsNullOrEmpty(loginId))
            {
                 request.Append("<loginId>" + EscapeXmlText(loginId) + "</loginId>");
            }
            else 
            {
                throw new ArgumentNullException("LoginId cannot be null");
            }

            if(!string.IsNullOrEmpty(password))
            {
                request.Append("<password>" + EscapeXmlText(password) + "</password>");
            }
            else
            {
                throw new ArgumentNullException("Password cannot be null");
            }
           
            // A null list is rejected, but an empty list is accepted and adds no
            // partnerInformation elements.
            if(partnerInformation!=null)
            {
            foreach (var keyValuePair in partnerInformation)
            {
                request.Append("<partnerInformation>");
                request.Append("<key>" + EscapeXmlText(keyValuePair.Key) + "</key>");
                request.Append("<value>" + EscapeXmlText(keyValuePair.Value) + "</value>");
                request.Append("</partnerInformation>");
            }
            }

            else 
            {
                throw new ArgumentNullException("PartnerInformation cannot be null");
            }

            // bool.ToString gives "True" or "False", so it is lower-cased to the XML boolean form
            // "true" or "false".
            request.Append("<checkTerms>" + checkTerms.ToString().ToLower() + "</checkTerms>");
            request.Append("</externalSignInTokenCreationRequest>");
            //do not localize the XML attributes
            return new KeyValuePair<String, String>("XMLContent", request.ToString());
        }

        private static string EscapeXmlText(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            // XText.ToString escapes markup characters, e.g. "a<b&c" becomes "a&lt;b&amp;c"; null
            // or empty values yield an empty string.
            return new XText(value).ToString();
        }

        internal override Uri RestUri()
        {
            //do not localize the XML attributes
            if (restUri == null)
                restUri = new Uri(ClientConfig.ServerUrl + "externalIdentities/" + partnerID + "/tokenCreation");
            return restUri;
        }

        internal override String GetAuthHeader()
        {
            return m_AuthHelper.GenerateOAuthHeader(RestUri(), ClientConfig.ConsumerKey, ClientConfig.ConsumerSecret, string.Empty,
                                                    string.Empty, HttpMethod(), m_AuthHelper.GenerateTimeStamp(),
                                                    m_AuthHelper.GenerateNonce(), ClientConfig.OAuthRealm, GenerateRequestXml());
        }

        internal override String HttpMethod()
        {
            return "POST";
        }
    }
}
