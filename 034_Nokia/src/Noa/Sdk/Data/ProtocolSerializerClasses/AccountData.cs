/*
 * Base data contract for account responses, with the token, user, terms and registration error
 * sections under their wire names.
 */
using System.Runtime.Serialization;
using Nokia.Noa.Sdk.Interface;

namespace Nokia.Noa.Sdk.Data.ProtocolSerializerClasses
{
    /// <summary>
    /// These KnownType entries let the data contract serializer accept the four response subclasses
    /// wherever AccountData is declared.
    /// </summary>
    [KnownType(typeof(TokenCreationResponse))]
    [KnownType(typeof(ExternalTokenCreationResponse))]
    [KnownType(typeof(TokenInfoResponse))]
    [KnownType(typeof(ShadowAccountCreationResponse))]
    [DataContract(Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class AccountData
    {
        /// <summary>
        /// A section absent from the response stays null.
        /// </summary>
        [DataMember(Order = 1, Name = "tokenInfo")]
        internal TokenInformation TokenInfo { get; set; }

        [DataMember(Order = 2, Name = "userInfo")]
        internal UserInformation UserInfo { get; set; }

        [DataMember(Order = 3, Name = "termsInfo")]
        internal TermsInfo TermsInfo { get; set; }

        [DataMember(Order = 4, Name = "registrationError")]
        internal RegistrationErrorResponse RegistrationError { get; set; }
    }
}
