/*
 * Defines the response body shared by the account token calls, which DataContractSerializer reads,
 * plus an empty base type that registers the request types as known types. Members are read in
 * their Order, so UserInfo is already set when TermsInfo arrives, and the TermsInfo setter can
 * copy the terms onto the user information.
 */
using System.Runtime.Serialization;
namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    [DataContract(Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    [KnownType(typeof(TokenCreationResponse))]
    [KnownType(typeof(TokenInfoResponse))]
    [KnownType(typeof(ExternalTokenCreationResponse))]
    [KnownType(typeof(ShadowAccountCreationResponse))]
    class AccountData
    {
        private TermsInfo _termsInfo;
        // DataContractSerializer Function - order is important

        [DataMember(Name = "tokenInfo", Order = 1)]
        internal Nokia.Noa.Sdk.Interface.TokenInformation TokenInfo { get; set; }
        [DataMember(Name = "userInfo", Order = 2)]
        internal Nokia.Noa.Sdk.Interface.UserInformation UserInfo { get; set; }
        [DataMember(Name = "termsInfo", Order = 3)]
        internal TermsInfo TermsInfo
        {
            get
            {
                return _termsInfo;
            }
            // If UserInfo is still null, the terms are kept only here; setting UserInfo later does
            // not copy them across.
            set
            {
                _termsInfo = value;
                if (this.UserInfo != null)
                    this.UserInfo.TermsInfo = _termsInfo;
            }
        }

        [DataMember(Name = "registrationError", Order = 4)]
        internal RegistrationErrorResponse RegistrationError { get; set; }

        [DataMember(Name = "shadowAccountCreationError", Order = 5)]
        internal shadowAccountCreationError ShadowAccountCreationError { get; set; }

    }


    /// <summary>
    /// Carries no data; its KnownType list lets the serializer accept the derived request types
    /// wherever a DataClass is declared.
    /// </summary>
    [DataContract(Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    [KnownType(typeof(TermsInfo))]
    [KnownType(typeof(TermsQueryResponse))]
    [KnownType(typeof(DeviceInfoUpdateData))]
    [KnownType(typeof(ShadowAccountCreationData))]
    [KnownType(typeof(TermsUpdateRequest))]
    [KnownType(typeof(ConsentQueryData))]
    [KnownType(typeof(AutoDetectRequestData))]
    [KnownType(typeof(AccountLinkingRequestData))]
    class DataClass
    {
    }

}
