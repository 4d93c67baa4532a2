using System;
using System.Runtime.Serialization;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    /// <summary>
    /// A shadow account creation request of the Windows Phone engine: the partner, its external
    /// token key, the user's details from the partner profile, the client key and the marketing
    /// consent; the server is asked to send a verification.
    /// </summary>
    [DataContract(Name = "shadowAccountCreationRequest", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class ShadowAccountCreationData : DataClass
    {
        private readonly string _partnerId;
        private readonly string _externalTokenKey;
        private readonly UserInfo _userInfo;
        private readonly MarketingUserOptionsData _marketingConsent;

        internal ShadowAccountCreationData(string partnerId, string externalTokenKey, UserInfo userInfo, MarketingUserOptionsData marketingConsent)
        {
            if (string.IsNullOrEmpty(partnerId))
            {
                throw new ArgumentNullException("partnerId");
            }
            if (string.IsNullOrEmpty(externalTokenKey))
            {
                throw new ArgumentNullException("externalTokenKey");
            }
            _partnerId = partnerId;
            _externalTokenKey = externalTokenKey;
            _userInfo = userInfo;
            _marketingConsent = marketingConsent ?? new MarketingUserOptionsData();
        }

        [DataMember(Order = 0)]
        internal string partnerID { get { return _partnerId; } set { } }

        [DataMember(Order = 1)]
        internal string externalTokenKey { get { return _externalTokenKey; } set { } }

        [DataMember(Order = 2, EmitDefaultValue = false)]
        internal UserInfo userData { get { return _userInfo; } set { } }

        [DataMember(Order = 3)]
        internal string clientKey { get { return ClientConfig.ConsumerKey; } set { } }

        [DataMember(Order = 4)]
        internal MarketingUserOptionsData marketingConsent { get { return _marketingConsent; } set { } }

        [DataMember(Order = 5)]
        internal string sendVerification { get { return bool.TrueString.ToLower(); } set { } }
    }
}
