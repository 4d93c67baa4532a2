/*
 * Builds the POST that creates a session token from a user name and a validator. The constructor
 * fixes one timestamp and nonce, which then appear both in the XML body from GenerateRequestXml
 * and in the header from GetAuthHeader, so the two agree for one builder instance. The body
 * carries a digest that GetDigest makes from the validator with that same nonce and timestamp.
 * GetAuthHeader passes the whole body as a parameter to the header generator.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

using Nokia.Dormevo.Sdk.Utilities;
using Nokia.Dormevo.Sdk.Interface;
using Nokia.Dormevo.Sdk.Core;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Dormevo.Sdk.Protocol
{
    internal class SignInRequestBuilder : RequestBuilder
    {
        #region Private Members

        private Uri mRestUri;
      
        private string m_timestamp;
        
        private string m_nonce;

        private string m_userName;
        
        private string m_validator;
        
        #endregion

        #region Constructors

        internal SignInRequestBuilder(string user, string validator)
        {
            // These are generated here rather than per call, so repeated calls to
            // GenerateRequestXml and GetAuthHeader reuse the same values. A new sign-in needs a
            // new builder.
            m_timestamp = m_AuthHelper.GenerateTimeStamp();
            m_nonce = m_AuthHelper.GenerateNonce();

            m_userName = user;
            m_validator = validator;
        }

        #endregion

        /// <summary>
        /// Returns the body under the key XMLContent. The user name and digest are escaped, while
        /// nonce and timestamp are inserted as m_AuthHelper produced them, and checkTerms is always
        /// true.
        /// </summary>
        internal KeyValuePair<string, string> GenerateRequestXml()
        {
            StringBuilder myXml = new StringBuilder();

            myXml.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            myXml.Append("<tokenCreationRequest xmlns=\"http://account.nokia.com/schemas/rest/v1_0\">");
            myXml.Append("<digestAuth>");
            myXml.Append("<username>" + XmlEscape(m_userName) + "</username>");
            myXml.Append("<nonce>" + m_nonce + "</nonce>");
            myXml.Append("<created>" + m_timestamp + "</created>");
            myXml.Append("<digest>" + XmlEscape(GetDigest(m_validator, m_timestamp, m_nonce)) + "</digest>");
            myXml.Append("</digestAuth><checkTerms>true</checkTerms>");
            myXml.Append("</tokenCreationRequest>");

            return new KeyValuePair<string, string>("XMLContent", myXml.ToString());
        }

        internal override string GetAuthHeader()
        {
            // There is no user token at this point, so empty strings go in the token and token
            // secret slots.
            return m_AuthHelper.GenerateOAuthHeader(RestUri(),
                                                ClientConfig.ConsumerKey,
                                                ClientConfig.ConsumerSecret,
                                                string.Empty, string.Empty,
                                                HttpMethod(),
                                                m_timestamp,
                                                m_nonce,
                                                ClientConfig.OAuthRealm,
                                                new KeyValuePair<string, string>[] { GenerateRequestXml() });
        }

        internal override System.Uri RestUri()
        {
            if (mRestUri == null)
            {
                mRestUri = new Uri(ClientConfig.ServerUrl + "tokens");
            }

            return mRestUri;
        }

        internal override string HttpMethod()
        {
            return "POST";
        }

        #region Private methods

        /// <summary>
        /// XML escape the provided string by replacing predefined entities with their equivalent values
        /// </summary>
        /// <param name="value">String to be escaped</param>
        /// <returns>Escaped string</returns>
        private string XmlEscape(string value)
        {
            // The ampersand is replaced first so that the entities added by the later replacements
            // are not escaped again. For example, "a<b&c" becomes "a&lt;b&amp;c".
            return value.Replace("&", "&amp;")
                         .Replace("<", "&lt;")
                         .Replace(">", "&gt;")
                         .Replace("\"", "&quot;")
                         .Replace("'<", "&apos;");
        }
        
        /// <summary>
        /// Hashes the UTF-8 bytes of nonce, timestamp and validator, joined in that order, with
        /// SHA-1 and returns the 20-byte result as 28 Base64 characters. For nonce "ab", timestamp
        /// "12" and validator "x", the hashed bytes are those of "ab12x". Changing the order gives
        /// a different digest.
        /// </summary>
        private string GetDigest(string validator, string timeStamp, string nonce)
        {
            byte[] digestValue;

            byte[] nonceByteArray = Encoding.UTF8.GetBytes(nonce);
            byte[] dateByteArray = Encoding.UTF8.GetBytes(timeStamp);
            byte[] validatorByteArray = Encoding.UTF8.GetBytes(validator);

            byte[] completeString = new byte[nonceByteArray.Length + dateByteArray.Length + validatorByteArray.Length];
            nonceByteArray.CopyTo(completeString, 0);
            dateByteArray.CopyTo(completeString, nonceByteArray.Length);
            validatorByteArray.CopyTo(completeString, nonceByteArray.Length + dateByteArray.Length);

            using (HashAlgorithm shaHash = new SHA1Managed())
            {
                digestValue = shaHash.ComputeHash(completeString);
            }

            return Convert.ToBase64String(digestValue);
        }

        #endregion
    }
}
