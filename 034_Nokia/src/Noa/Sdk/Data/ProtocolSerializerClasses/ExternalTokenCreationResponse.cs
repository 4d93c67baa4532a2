/*
 * Data contract for the reply to an external sign-in token request. It carries token details, user
 * details, terms information, an account-exists flag, the partner's user profile and an external
 * token key. All members are plain auto-properties filled by deserialization, and nothing here
 * checks or combines them.
 */
using Nokia.Noa.Sdk.Interface;
using System.Runtime.Serialization;

namespace Nokia.Noa.Sdk.Data.ProtocolSerializerClasses
{
	[DataContract(Name = "externalSignInTokenCreationResponse", Namespace = "http://account.nokia.example/schemas/rest/v1_0")]
	class ExternalTokenCreationResponse
	{
		[DataMember(Name = "accessTokenInfo", Order = 1)]
		internal TokenInformation TokenInfo
		{
			get;
			set;
		}

		[DataMember(Name = "userInfo", Order = 2)]
		internal UserInformation UserInfo
		{
			get;
			set;
		}

		[DataMember(Name="termsInfo", Order=3)]
		internal TermsInfo TermsInfo
		{
			get;
			set;
		}

		[DataMember(Name = "nokiaAccountExists", Order = 4)]
		internal bool NokiaAccountExists
		{
			get;
			set;
		}

		[DataMember(Name = "partnerUserProfile", Order = 5)]
		internal PartnerProfileData PartnerProfile
		{
			get;
			set;
		}

		[DataMember(Name = "externalTokenKey", Order = 6)]
		internal string ExternalTokenKey
		{
			get;
			set;
		}
	}
}
