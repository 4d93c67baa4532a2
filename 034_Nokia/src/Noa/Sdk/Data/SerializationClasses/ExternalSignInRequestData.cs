/*
 * Builds the body of the external sign-in token request from a partner ID, a login, a password and
 * a list of partner key/value pairs. The constructor only stores the values. The getters do the
 * checks, so an empty value throws ArgumentNullException when the properties are read, as during
 * serialization, not when the object is built. PartnerInfo wraps the first pair of the list as a
 * nested element.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    [DataContract(Name = "externalSignInTokenCreationRequest", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class ExternalSignInRequestData:DataClass
    {
        private readonly string _partnerID; 
        private readonly string _loginId; 
        private readonly string _password;
        private readonly List<KeyValuePair<string, string>> _partnerInformation; 
        private PartnerInfo _partnerInfo;

        internal ExternalSignInRequestData(string partnerID, string loginID, string password, List<KeyValuePair<string, string>> partnerInfo)
        {
            this._partnerID = partnerID;
            // The login is stored after Punycode.ConvertPunycode with the Encode direction, so
            // loginId returns the converted text and its emptiness check applies to that text.
            this._loginId = Punycode.ConvertPunycode(loginID, PunyCodeConverter.Encode);
            this._password = password;
            this._partnerInformation = partnerInfo;
        }

        [DataMember(Order = 0)]
        internal string partnerId
        {
            get
            {
                if (string.IsNullOrEmpty(this._partnerID))
                    throw new ArgumentNullException();
                return this._partnerID;
            }
            // The empty setter lets the serializer treat the property as read-write; any value
            // assigned is discarded.
            set { }
        }
        [DataMember(Order = 1)]
        internal string loginId
        {
            get
            {
                if (string.IsNullOrEmpty(this._loginId))
                    throw new ArgumentNullException();
                return this._loginId;
            }
            set { }
        }

        [DataMember(Order = 2)]
        internal string password
        {
            get
            {
                if (string.IsNullOrEmpty(this._password))
                    throw new ArgumentNullException();
                return this._password;
            }
            set { }
        }

        [DataMember(Order = 3, EmitDefaultValue = false)]
        internal PartnerInfo partnerInformation
        {
            get
            {
                // The PartnerInfo is built once and cached. If its first pair has an empty key or
                // value, the cache is cleared before throwing, so a later read rebuilds and checks
                // it again. An empty list fails earlier, inside the key getter's indexer, with
                // ArgumentOutOfRangeException.
                if (_partnerInfo == null)
                {
                    _partnerInfo = new PartnerInfo(_partnerInformation);
                    if (string.IsNullOrEmpty(_partnerInfo.key) || string.IsNullOrEmpty(_partnerInfo.value))
                    {
                        _partnerInfo = null;
                        throw new ArgumentNullException();
                    }
                }
                return _partnerInfo;
            }
            set { }
        }

        [DataMember(Order = 4)]
        internal string checkTerms
        {
            // bool.TrueString is "True", so this always serializes as "true".
            get { return bool.TrueString.ToLower(); }
            set { }
        }
    }


    [DataContract(Name = "partnerInformation", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class PartnerInfo
    {
        private readonly List<KeyValuePair<string, string>> _partnerInformation; 
       
        internal PartnerInfo(List<KeyValuePair<string, string>> partnerInfo)
        {
            this._partnerInformation = partnerInfo;
        }

        [DataMember(Order = 0)]
        internal string key
        {
            get
            {
                // Only element 0 is read, so any further pairs in the list are ignored.
                return this._partnerInformation[0].Key;
            }
            set { }
        }

        [DataMember(Order = 1)]
        internal string value
        {
            get
            {
                return this._partnerInformation[0].Value;
            }
            set { }
        }
    }
}
