/*
 * Builds the request body for linking an external token to an account, reading every value from an
 * AuthenticationData only when the serializer asks for it. Each mandatory getter logs and throws
 * ArgumentNullException if its field is null or empty, so a missing value surfaces during
 * serialization rather than at construction. The digest auth block is built on first read and then
 * reused, which keeps its nonce and timestamp stable.
 */
using System;
using System.Runtime.Serialization;

namespace Nokia.Noa.Sdk.Data.ProtocolSerializerClasses
{
    [DataContract(Name = "accountLinkingTokenCreationRequest", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class AccountLinkingRequestData : BaseSerializer
    {
        private AuthenticationData _authData;
        private DigestAuth _digestAuth;

        internal AccountLinkingRequestData(AuthenticationData authData)
        {
            _authData = authData;
        }

        [DataMember(Order = 0)]
        internal string partnerID
        {
            get
            {
                if (string.IsNullOrEmpty(_authData.PartnerId))
                {
                    Utilities.Logger.Log(this, "Mandatory parameter PartnerId value missing");
                    throw new ArgumentNullException();
                }
                return _authData.PartnerId;
            }
            // The empty setter gives the data member the get and set pair the serializer requires;
            // any value written is discarded.
            set { }
        }

        [DataMember(Order = 1)]
        internal string externalTokenKey
        {
            get
            {
                if (string.IsNullOrEmpty(_authData.ExternalTokenKey))
                {
                    Utilities.Logger.Log(this, "Mandatory parameter ExternalTokenKey value missing");
                    throw new ArgumentNullException();
                }
                return _authData.ExternalTokenKey;
            }
            set { }
        }

        [DataMember(Order = 2)]
        internal DigestAuth digestAuth
        {
            get
            {
                if (_digestAuth == null)
                {
                    // Username and password must both be non-empty; this is checked only when the
                    // block is first built.
                    if (!string.IsNullOrEmpty(_authData.EmailOrUserName) && !string.IsNullOrEmpty(_authData.Password))
                    {
                        _digestAuth = new DigestAuth(_authData);
                    }
                    else
                    {
                        Utilities.Logger.Log(this, "Mandatory parameter EmailOrUserName/Password value missing");
                        throw new ArgumentNullException();
                    }
                }
                return _digestAuth;
            }
            set { }
        }

        [DataMember(Order = 3)]
        internal string checkTerms
        {
            // Always serializes the lowercase string "true".
            get { return bool.TrueString.ToLower(); }
            set { }
        }
    }
}
