using System.Runtime.Serialization;
using Nokia.Dormevo.Sdk.Data;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    /// <summary>
    /// A token creation request (POST tokens): the user's digest credentials (user name, nonce,
    /// time and the digest of the password validator), and that the service should report the
    /// user's terms acceptance. A request renewing a stored token is signed with that token and
    /// carries no credentials.
    /// </summary>
    [DataContract(Name = "tokenCreationRequest", Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    internal class TokenCreationRequestData : DataClass
    {
        private readonly DigestAuth _digestAuth;

        internal TokenCreationRequestData(string userId, string validator, TokenStoreData token)
        {
            if (!string.IsNullOrEmpty(userId) && !string.IsNullOrEmpty(validator))
            {
                _digestAuth = new DigestAuth(userId, validator);
            }
            Token = token;
        }

        /// <summary>The stored token the request renews (null when signing in with credentials).</summary>
        internal TokenStoreData Token { get; private set; }

        [DataMember(Order = 0, EmitDefaultValue = false)]
        internal DigestAuth digestAuth
        {
            get { return _digestAuth; }
            set { }
        }

        [DataMember(Order = 1)]
        internal string checkTerms
        {
            get { return "true"; }
            set { }
        }
    }
}
