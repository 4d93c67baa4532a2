/*
 * Builds the XML body and OAuth header for a POST to the server's "tokens" endpoint, which creates
 * an access token. The body takes one of two forms: username and password digest credentials, or
 * an existing OAuth 1.0 token when one is given. The constructor fixes one timestamp and one
 * nonce. The body digest and the OAuth header both reuse that pair, so each instance stands for
 * exactly one request.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Protocol;
using System.Security.Cryptography;
using Nokia.Noa.Sdk.Core;
using Nokia.Dormevo.Sdk.Data;

namespace Nokia.Noa.Sdk.Protocol
{
    internal class ClaimAccessTokenCreationWithUserCredentialsRequestBuilder : RequestBuilder
    {
        #region Members
        /// <summary>
        /// Set once in the constructor and shared by GetDigest, the body and GetAuthHeader, so the
        /// header signs the same nonce and timestamp that the body carries.
        /// </summary>
        private readonly string _nonce;
        private readonly string _timestamp;
        private readonly TokenStoreData _token;
        private readonly string _username;
        private readonly string _validator;

        private Uri _restUri;
        #endregion

        #region Constructor
        /// <summary>
        /// The username is Punycode-encoded before it is stored. Passing a null token selects the
        /// digest-credentials form of the body.
        /// </summary>
        internal ClaimAccessTokenCreationWithUserCredentialsRequestBuilder(string user, string validator,TokenStoreData token)
        {
            _timestamp = m_AuthHelper.GenerateTimeStamp();
            _nonce = m_AuthHelper.GenerateNonce();
            _username = Punycode.ConvertPunycode(user, PunyCodeConverter.Encode);
            _validator = validator;
            _token = token;
        }
        #endregion

        #region IRequest Members
        internal KeyValuePair<string, string> GenerateRequestXml()
        {
            StringBuilder streamBuilder = new StringBuilder();
            streamBuilder.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            streamBuilder.Append("<tokenCreationRequest xmlns=\"http://account.nokia.com/schemas/rest/v1_0\">");
            // With no stored token the user authenticates by digest. With a token, that token is
            // sent in place of the credentials.
            if (_token == null)
            {
                streamBuilder.Append("<digestAuth>");
                streamBuilder.Append("<username>" + XmlEscape(_username) + "</username>");
                streamBuilder.Append("<nonce>" + _nonce + "</nonce>");
                streamBuilder.Append("<created>" + _timestamp + "</created>");
                // The validator itself is never sent; only its hash, combined with this request's
                // nonce and timestamp, goes into the body.
                streamBuilder.Append("<digest>" + XmlEscape(GetDigest(_validator, _timestamp, _nonce)) + "</digest>");
                streamBuilder.Append("</digestAuth>");
            }
            else
            {
                streamBuilder.Append("<accessToken>" + _token.OAuth10Token + "</accessToken>");
            }
            streamBuilder.Append("<checkTerms>true</checkTerms>");
            streamBuilder.Append("</tokenCreationRequest>");
            // The "XMLContent" key and body pair is what GetAuthHeader hands to
            // GenerateOAuthHeader together with the other signing inputs.
            return new KeyValuePair<string, string>("XMLContent", streamBuilder.ToString());
        }

        /// <summary>
        /// Without a stored token, empty strings stand in for the OAuth token and its secret.
        /// </summary>
        internal override string GetAuthHeader()
        {
            var token = this._token == null ? string.Empty : _token.OAuth10Token;
            var tokenSecret = this._token == null ? string.Empty : _token.OAuth10TokenSecret;
            return m_AuthHelper.GenerateOAuthHeader(
                RestUri(),
                ClientConfig.ConsumerKey,
                ClientConfig.ConsumerSecret,
                token,
                tokenSecret,
                HttpMethod(),
                _timestamp,
                _nonce,
                ClientConfig.OAuthRealm,
                GenerateRequestXml());
        }

        internal override Uri RestUri()
        {
            // The URI is built on first use and then cached for later calls.
            return _restUri ?? (_restUri = new Uri(ClientConfig.ServerUrl + "tokens"));
        }

        internal override string HttpMethod()
        {
            return "POST";
        }

        #endregion

        #region Helper Functions
        private string XmlEscape(string value)
        {
            return value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'<", "&apos;");
        }

        /// <summary>
        /// Concatenates the UTF-8 bytes of nonce, timestamp and validator, in that order, and
        /// returns the Base64 text of their SHA-1 hash. Example: nonce "ab", timestamp "12" and
        /// validator "xy" hash the bytes of "ab12xy", and the 20-byte hash becomes 28 Base64
        /// characters.
        /// </summary>
        private string GetDigest(string validator, string timeStamp, string nonce)
        {
            byte[] hash;
            byte[] nonceBytes = System.Text.Encoding.UTF8.GetBytes(nonce);
            byte[] nonceTS = System.Text.Encoding.UTF8.GetBytes(timeStamp);
            byte[] nonceValidator = System.Text.Encoding.UTF8.GetBytes(validator);

            // The buffer length is the sum of the three parts, so each copy below lands right
            // after the one before it.
            byte[] combined = new byte[nonceBytes.Length + nonceTS.Length + nonceValidator.Length];

            nonceBytes.CopyTo(combined, 0);
            nonceTS.CopyTo(combined, nonceBytes.Length);
            nonceValidator.CopyTo(combined, nonceBytes.Length + nonceTS.Length);

            using (var sha1 = new SHA1Managed())
            {
                hash = sha1.ComputeHash(combined);
            }


            return Convert.ToBase64String(hash);
        }
        #endregion
    }
}
