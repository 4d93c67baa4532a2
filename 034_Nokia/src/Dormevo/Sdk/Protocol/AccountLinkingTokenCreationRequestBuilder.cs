/*
 * Builds the PUT request that links a partner's external token to an account. The body carries the
 * partner id, the external token key, a digestAuth block and a checkTerms flag. The timestamp and
 * nonce are fixed once in the constructor. As a result, the OAuth header and the digest in the
 * body from one builder always share them. The username is punycode-encoded when the builder is
 * constructed. The digest is the Base64 SHA-1 of nonce, timestamp and validator, in that order.
 * GetAuthHeader regenerates the body, so a missing partner id, external token key or username
 * throws there.
 */
namespace Nokia.Dormevo.Sdk.Protocol
{
    using System;
    using System.Collections.Generic;
    using System.Security.Cryptography;
    using System.Text;
    using Nokia.Dormevo.Sdk.Data;
    using Nokia.Dormevo.Sdk.Utilities;
    using Nokia.Noa.Sdk.Protocol;
    using Nokia.Noa.Sdk.Utilities;

    internal class AccountLinkingTokenCreationRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// These empty defaults are always replaced by the constructor.
        /// </summary>
        private readonly string _externalTokenKey = string.Empty;
        private readonly string _nonce = string.Empty;
        private readonly string _partnerId = string.Empty;
        private readonly string _timestamp = string.Empty;
        private readonly string _username = string.Empty;
        private readonly string _validator = string.Empty;
        private Uri _restUri;
        private bool _checkTerms = true;

        internal AccountLinkingTokenCreationRequestBuilder(string partnerId, string externalTokenKey, string validator, string username)
        {
            _partnerId = partnerId;
            _externalTokenKey = externalTokenKey;
            _validator = validator;
            // Captured here, not per call, so repeated header or body generation from this
            // instance reuses the same timestamp and nonce.
            _timestamp = m_AuthHelper.GenerateTimeStamp();
            _nonce = m_AuthHelper.GenerateNonce();
            // Encoded before XmlEscape is applied to it in the body.
            _username = Punycode.ConvertPunycode(username, PunyCodeConverter.Encode);
        }

        /// <summary>
        /// Write-only. Left unset, the body sends "true".
        /// </summary>
        internal bool CheckTerms
        {
            set
            {
                _checkTerms = value;
            }
        }

        internal override string HttpMethod()
        {
            return "PUT";
        }

        internal override string GetAuthHeader()
        {
            // The token and secret are empty because the request is signed with consumer
            // credentials only. The generated body pair is also handed to the header generator.
            return m_AuthHelper.GenerateOAuthHeader(RestUri(), ClientConfig.ConsumerKey, ClientConfig.ConsumerSecret, string.Empty, string.Empty, HttpMethod(), _timestamp, _nonce, ClientConfig.OAuthRealm, GenerateRequestXml());
        }

        internal override Uri RestUri()
        {
            if (_restUri == null)
            {
                // The partner id is placed in the path as given and cached on the first call.
                _restUri = new Uri(ClientConfig.ServerUrl + "tokens/" + _partnerId + "/linkaccount");
            }

            return _restUri;
        }

        internal KeyValuePair<string, string> GenerateRequestXml()
        {
            StringBuilder requestXmlInput = new StringBuilder(512);

            requestXmlInput.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            requestXmlInput.Append(
                "<accountLinkingTokenCreationRequest xmlns=\"http://account.example/schemas/rest/v1_0\">");
            // The fields are checked in order: partner id, then external token key, then username.
            // The first null or empty one throws ArgumentNullException and no XML is returned.
            if (!string.IsNullOrEmpty(_partnerId))
            {
                requestXmlInput.Append("<partnerID>" + _partnerId + "</partnerID>");
            }
            else
            {
                throw new ArgumentNullException("PartnerID cannot be null");
            }

            if (!string.IsNullOrEmpty(_externalTokenKey))
            {
                requestXmlInput.Append(
                    "<externalTokenKey>" + _externalTokenKey + "</externalTokenKey>");
            }
            else
            {
                throw new ArgumentNullException("ExternalTokenKey cannot be null");
            }

            if (!string.IsNullOrEmpty(_username))
            {
                requestXmlInput.Append("<digestAuth>");
                requestXmlInput.Append("<username>" + XmlEscape(_username) + "</username>");
                requestXmlInput.Append("<nonce>" + _nonce + "</nonce>");
                requestXmlInput.Append("<created>" + _timestamp + "</created>");
                // The digest uses the raw validator together with the same timestamp and nonce
                // written in the two elements above.
                requestXmlInput.Append("<digest>" + XmlEscape(GetDigest(_validator, _timestamp, _nonce)) + "</digest>");
                requestXmlInput.Append("</digestAuth>");
            }
            else
            {
                throw new ArgumentNullException("Username cannot be null");
            }

            requestXmlInput.Append("<checkTerms>");
            requestXmlInput.Append(_checkTerms.ToString().ToLower());
            requestXmlInput.Append("</checkTerms>");
            requestXmlInput.Append("</accountLinkingTokenCreationRequest>");

            return new KeyValuePair<string, string>("XMLContent", requestXmlInput.ToString());
        }

        private string XmlEscape(string value)
        {
            // The ampersand is replaced first so that the entities added by the later replacements
            // are not escaped a second time.
            return value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'<", "&apos;");
        }

        private string GetDigest(string validator, string timeStamp, string nonce)
        {
            byte[] hashedBytes;

            // Compute digest as specified in the REST API specifications.
            // The computed digest in Base64 needs to be XmlEscaped to include special chars in the XML.
            byte[] nonceBytes = Encoding.UTF8.GetBytes(nonce);
            byte[] timestampBytes = Encoding.UTF8.GetBytes(timeStamp);
            byte[] sharedSecretBytes = Encoding.UTF8.GetBytes(validator);
            // The buffer is the three encodings laid end to end. For nonce "n1", timestamp "10"
            // and validator "abc", it is 7 bytes, with the parts at offsets 0, 2 and 4.
            byte[] sharedSecretPlusNonceAndDateBytes = new byte[nonceBytes.Length + timestampBytes.Length + sharedSecretBytes.Length];
            nonceBytes.CopyTo(sharedSecretPlusNonceAndDateBytes, 0);
            timestampBytes.CopyTo(sharedSecretPlusNonceAndDateBytes, nonceBytes.Length);
            sharedSecretBytes.CopyTo(sharedSecretPlusNonceAndDateBytes, nonceBytes.Length + timestampBytes.Length);

            using ( var mySHA1 = new SHA1Managed())
            {
                hashedBytes = mySHA1.ComputeHash(sharedSecretPlusNonceAndDateBytes);
            }
            
            // SHA-1 gives 20 bytes, which Base64 renders as 28 characters.
            return Convert.ToBase64String(hashedBytes);
        }
    }
}
