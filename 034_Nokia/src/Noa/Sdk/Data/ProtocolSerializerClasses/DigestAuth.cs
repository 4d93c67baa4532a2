/*
 * Produces the digest authentication block sent with account requests: username, nonce, creation
 * time and a SHA1 digest. The digest hashes the nonce, the timestamp and a validator. The
 * validator is itself a SHA1 of an account path built from the username, followed by the password.
 * nonce and created are generated on first read and cached, so the digest uses the same values the
 * serializer writes.
 */
using System;
using System.Runtime.Serialization;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Protocol;
using System.Text;

namespace Nokia.Noa.Sdk.Data.ProtocolSerializerClasses
{
    [DataContract(Name = "digestAuth", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class DigestAuth
    {
        private AuthenticationData _authData;
        private string _nonce;
        private string _timestamp;

        protected OAuthHelper _oauthHelper = new OAuthHelper();

        internal DigestAuth(AuthenticationData authData)
        {
            _authData = authData;
        }

        [DataMember(Order = 0)]
        internal string username
        {
            // The wire username is punycode-encoded (the serializer escapes it), but
            // GenerateValidator hashes the raw EmailOrUserName.
            get { return Punycode.ConvertPunycode(_authData.EmailOrUserName, PunyCodeConverter.Encode); }
            set { }
        }

        [DataMember(Order = 1)]
        internal string nonce
        {
            get
            {
                // Generated once per instance; a new nonce on a later read would no longer match
                // the one the digest was computed with.
                if (_nonce == null)
                {
                    _nonce = _oauthHelper.GenerateNonce();
                }
                return _nonce;
            }
            set { }
        }

        [DataMember(Order = 2)]
        internal string created
        {
            get
            {
                if (_timestamp == null)
                {
                    // Cached for the same reason as the nonce, so the digest and the created
                    // element agree.
                    _timestamp = _oauthHelper.GenerateTimeStamp(TimeSpan.Zero);
                }
                return _timestamp;
            }
            set { }
        }

        [DataMember(Order = 3)]
        internal string digest
        {
            // Reads created and nonce through their properties, so reading digest first also fixes
            // those two values.
            get { return XmlEscape(GetDigest(GenerateValidator(_authData.EmailOrUserName, _authData.Password), created, nonce)); }
            set { }
        }


        /// <summary>
        /// Escapes &amp; first, so the entities added by the later replacements are not escaped
        /// again. For example, &lt;a&gt; becomes &amp;lt;a&amp;gt;.
        /// </summary>
        private string XmlEscape(string value)
        {
            return value.Replace("&", "&amp;")
                        .Replace("<", "&lt;")
                        .Replace(">", "&gt;")
                        .Replace("\"", "&quot;")
                        .Replace("'", "&apos;");
        }

        /// <summary>
        /// Joins the UTF-8 bytes in the order nonce, timestamp, validator and hashes the result;
        /// this differs from the parameter order.
        /// </summary>
        private string GetDigest(string validator, string timeStamp, string nonce)
        {
            byte[] byteNonce = Encoding.UTF8.GetBytes(nonce);
            byte[] byteTimeStamp = Encoding.UTF8.GetBytes(timeStamp);
            byte[] byteValidator = Encoding.UTF8.GetBytes(validator);
            // Example: a 16-byte nonce, a 20-byte timestamp and a 28-byte validator give a 64-byte
            // input, with the validator starting at offset 36.
            byte[] input = new byte[byteNonce.Length + byteTimeStamp.Length + byteValidator.Length];
            byteNonce.CopyTo(input, 0);
            byteTimeStamp.CopyTo(input, byteNonce.Length);
            byteValidator.CopyTo(input, byteNonce.Length + byteTimeStamp.Length);

            return NoaUtility.GenerateHash(input, "SHA1");
        }

        private string GenerateValidator(string username, string password)
        {
            // For username alice and password pw, the bytes hashed are the UTF-8 of
            // /accounts/alice/pw.
            string key = "/accounts/" + username + "/";

            // Convert the key and plain text bytes
            byte[] byteKey = Encoding.UTF8.GetBytes(key);
            byte[] bytePassword = Encoding.UTF8.GetBytes(password);
            byte[] inputBytes = new byte[byteKey.Length + bytePassword.Length];
            byteKey.CopyTo(inputBytes, 0);
            bytePassword.CopyTo(inputBytes, byteKey.Length);

            return NoaUtility.GenerateHash(inputBytes, "SHA1");
        }
    }
}
