/*
 * Holds an account's OAuth 1.0 and OAuth 2.0 tokens and maps the OAuth 1.0 part to the tokenInfo
 * XML contract, writing token, tokenSecret and a nested conditions element in that order. The
 * public Token and Expiry read the OAuth 2.0 values, which carry no DataMember attribute and so
 * are never part of that XML. The OAuth 1.0 expiry and time-to-live are stored inside the nested
 * Conditions object, which the wrapper properties create on first write.
 */
using System;
using System.Runtime.Serialization;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Interface
{
    /// <summary>
    /// Class to hold the token information for the NoA account.
    /// Moreover, it is also used to serialize and deserialize the
    /// token XML in the token cache file
    /// </summary>
    [DataContract(Namespace = "http://account.nokia.com/schemas/rest/v1_0", Name = "tokenInfo")]
    public class TokenInformation
    {

        /// <summary>
        /// Equals the number of names declared in TIFields, one per token field across both OAuth
        /// versions.
        /// </summary>
        private const int numberOfFields = 8;
        /// <summary>
        /// The Token
        /// </summary>
        public string Token { get { return OAuth20Token; } }

        /// <summary>
        /// The expiry
        /// </summary>
        public DateTime Expiry { get { return OAuth20TokenExpiry; } }
        /// <summary>
        /// IsRequired makes deserialization fail when the token element is absent, unlike the
        /// optional tokenSecret and conditions elements.
        /// </summary>
        [DataMember(Order = 1, Name = "token", IsRequired = true)]
        internal string OAuth10Token { get; set; }

        [DataMember(Order = 2, Name = "tokenSecret", IsRequired = false)]
        internal string OAuth10TokenSecret { get; set; }

        internal DateTime OAuth10TokenExpiry
        {
            // Without a conditions element this yields the default DateTime value rather than
            // failing on a null reference.
            get { return conditions == null ? new DateTime() : conditions.expires; }
            set
            {
                if (conditions == null)
                {
                    // Created lazily so that setting only the expiry or only the ttl still
                    // produces a conditions element when serialized.
                    conditions = new Conditions();
                }
                conditions.expires = value;
            }
        }

        internal int OAuth10TimeToLive
        {
            // Reads the stored long back as an int, and returns 0 when no conditions element was
            // present.
            get { return conditions != null ? (int)conditions.ttl : 0; }
            set
            {
                if (conditions == null)
                {
                    conditions = new Conditions();
                }
                conditions.ttl = value;
            }
        }

        internal string OAuth20Token { get; set; }

        internal string OAuth20RefreshToken { get; set; }

        internal DateTime OAuth20TokenExpiry { get; set; }

        internal int OAuth20TimeToLive { get; set; }

        [DataMember(Order = 3, Name = "conditions", IsRequired = false)]
        internal Conditions conditions { get; set; }

        /// <summary>
        /// Class to keep track of the conditions of the token
        /// </summary>
        [DataContract(Namespace = "http://account.nokia.com/schemas/rest/v1_0", Name = "conditions")]
        internal class Conditions
        {
            [DataMember(Order = 1, Name = "ttl", IsRequired = false)]
            internal long ttl { get; set; }

            [DataMember(Order = 2, Name = "expires", IsRequired = false)]
            internal DateTime expires { get; set; }
        }

        private enum TIFields
        {
            TokenOAuth10,
            TokenExpiryOAuth10,
            TimeToLiveOAuth10,
            TokenSecretOAuth10,
            TokenOAuth20,
            TokenExpiryOAuth20,
            TimeToLiveOAuth20,
            RefreshTokenOAuth20
        }
    }
}
