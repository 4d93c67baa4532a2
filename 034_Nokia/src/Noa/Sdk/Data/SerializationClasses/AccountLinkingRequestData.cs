/*
 * Builds the body of an account-linking token request, serialized in this order: partner id,
 * external token key, a digest-authentication block and a fixed checkTerms flag. Each required
 * getter throws ArgumentNullException when its value is empty, so a missing field fails
 * serialization and no incomplete body is produced.
 */
using System;
using System.Runtime.Serialization;
using Nokia.Noa.Sdk.Utilities;
namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    [DataContract(Name = "accountLinkingTokenCreationRequest", Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    class AccountLinkingRequestData : DataClass
    {
        private readonly string _username = string.Empty;
        private readonly string _validator = string.Empty;
        private readonly string _externalTokenKey = string.Empty;
        private readonly string _partnerId = string.Empty;
        private DigestAuth _digestAuth;

        internal AccountLinkingRequestData(string partnerId, string externalTokenKey, string validator, string username)
        {
            //we need to punycode the username for non-ascii characters.
            _partnerId = partnerId;
            _externalTokenKey = externalTokenKey;
            _validator = validator;
            // The username is held in encoded form from here on, so the DigestAuth built later
            // receives the encoded text and not the caller's.
            _username = Nokia.Noa.Sdk.Utilities.Punycode.ConvertPunycode(username, Nokia.Noa.Sdk.Utilities.PunyCodeConverter.Encode);
        }

        [DataMember(Order = 0)]
        internal string partnerID
        {
            get
            {
                if (string.IsNullOrEmpty(_partnerId))
                {
                    throw new ArgumentNullException();
                }
                else
                {
                    return _partnerId;
                }

            }
            // Empty setters exist only because DataContractSerializer requires a set accessor on
            // data member properties; incoming values are ignored.
            set { }
        }

        [DataMember(Order = 1)]
        internal string externalTokenKey
        {
            get
            {
                if (string.IsNullOrEmpty(_externalTokenKey))
                {
                    throw new ArgumentNullException();
                }
                else
                {
                    return _externalTokenKey;
                }

            }
            set { }
        }

        [DataMember(Order = 2)]
        internal DigestAuth digestAuth
        {
            get
            {
                // The DigestAuth is created on first read and then reused, so its nonce, timestamp
                // and digest stay the same however often the request is serialized.
                if (_digestAuth == null)
                {
                    if (!string.IsNullOrEmpty(_username) && !string.IsNullOrEmpty(_validator))
                    {
                        _digestAuth = new DigestAuth(_username, _validator);
                    }
                    else
                    {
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
            // bool.TrueString is "True", and lowering it gives the literal "true" every time.
            get { return bool.TrueString.ToLower(); }
            set { }

        }

    }
}
