using System.Runtime.Serialization;
using Nokia.Noa.Sdk.Interface;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    /// <summary>
    /// <para>Represents the Response when a ExternalTokenCreation request is done </para>
    /// </summary>
    [DataContract(Name = "externalSignInTokenCreationResponse", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class ExternalTokenCreationResponse
    {
        /// <summary>
        /// <para>Access token info</para>
        /// </summary>
        [DataMember(Name = "accessTokenInfo", Order = 1)]
        internal TokenInformation TokenInfo { get; set; }

        /// <summary>
        /// <para>User Information</para>
        /// </summary>
        [DataMember(Name = "userInfo", Order = 2)]
        internal UserInformation UserInfo { get; set; }

        /// <summary>
        /// <para>Terms of service info</para>
        /// </summary>
        [DataMember(Name = "termsInfo", Order = 3)]
        internal TermsInfo TermsInfo { get; set; }

        /// <summary>
        /// <para>Whether the account exists or not</para>
        /// </summary>
        [DataMember(Name = "nokiaAccountExists", Order = 4)]
        internal bool NokiaAccountExists { get; set; }

        /// <summary>
        /// <para>Partner profile data</para>
        /// </summary>
        [DataMember(Name = "partnerUserProfile", Order = 5)]
        internal PartnerProfileData PartnerProfile { get; set; }

        /// <summary>
        /// <para>External token key</para>
        /// </summary>
        [DataMember(Name = "externalTokenKey", Order = 6)]
        internal string ExternalTokenKey { get; set; }
    }
}
