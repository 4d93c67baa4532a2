/*
 * Produces the digestAuth element: a username, a nonce, a creation timestamp and a digest over the
 * nonce, the timestamp and the validator. The nonce and timestamp are generated lazily and cached
 * by their getters. The digest reads them through the same getters, so the values sent always
 * match the values hashed, whichever member is serialized first. The validator itself is never
 * serialized.
 */
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;
using System;
using System.Net.NetworkInformation;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    [DataContract(Name = "digestAuth", Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    class DigestAuth
    {
        private readonly string _username = string.Empty;
        private readonly string _validator = string.Empty;
        private string _nonce = null;
        private string _timestamp = null;
        protected OAuthHelper _oauthHelper = new OAuthHelper();

        internal DigestAuth(string username, string validator)
        {
            _username = username;
            _validator = validator;
        }

        [DataMember(Order = 0)]
        internal string username
        {
            get { return _username; }
            set { }
        }

        [DataMember(Order = 1)]
        internal string nonce
        {
            get
            {
                // Generated once per instance; later reads, including the one made by digest,
                // return the same nonce.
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
                    _timestamp = _oauthHelper.GenerateTimeStamp(TimeSpan.Zero);
                }

                return _timestamp;
            }
            set { }
        }

        [DataMember(Order = 3)]
        internal string digest
        {
            // Reading created and nonce here creates them if serialization has not reached them
            // yet.
            get { return XmlEscape(GetDigest(_validator, created, nonce)); }
            set { }
        }

        private string XmlEscape(string value)
        {
            // Ampersands are replaced first so that the ampersands of the entities added
            // afterwards are not escaped again; for example "a<b" becomes "a&lt;b", not
            // "a&amp;lt;b".
            return value.Replace("&","&amp;").Replace("<","&lt;").Replace(">","&gt;").Replace("\"","&quot;").Replace("'","&apos;");
        }

        private string GetDigest(string validator, string timeStamp, string nonce)
        {
            byte[] hash;
            //Concat here as this is faster compared to simple stringbuilder appends or string concats
            byte[] nonceBytes = Encoding.UTF8.GetBytes(nonce);
            byte[] validatorBytes = Encoding.UTF8.GetBytes(validator);
            byte[] timeStampBytes = Encoding.UTF8.GetBytes(timeStamp);

            // Bytes are laid out as nonce, then timestamp, then validator, which differs from the
            // parameter order; changing this layout changes every digest.
            byte[] data = new byte[nonceBytes.Length + validatorBytes.Length + timeStampBytes.Length];

            Buffer.BlockCopy(nonceBytes, 0, data, 0, nonceBytes.Length);
            Buffer.BlockCopy(timeStampBytes, 0, data, nonceBytes.Length, timeStampBytes.Length);
            Buffer.BlockCopy(validatorBytes, 0, data, nonceBytes.Length + timeStampBytes.Length, validatorBytes.Length);

            using (SHA1 oSha = new SHA1Managed())
            {
                hash = oSha.ComputeHash(data);
            }

            // A SHA-1 hash is 20 bytes, so the Base64 digest is always 28 characters.
            return Convert.ToBase64String(hash);

        }

    }
}
