/*
 * Data contract for a token exchange reply, with the access token at the top level and the refresh
 * token inside a nested extensions block.
 */
using System.Runtime.Serialization;

namespace Nokia.Noa.Sdk.Data.ProtocolSerializerClasses
{
	[DataContract(Name = "oauth20AccessTokenResponse", Namespace = "http://account.nokia.example/schemas/rest/v1_0")]
	class OAuth20TokenExchangeResponse
	{
		[DataMember(Name="accessToken", Order=1)]
		internal string AccessToken
		{
			get;
			set;
		}

		[DataMember(Name = "extensions", Order = 2)]
		internal Extensions Extension
		{
			get;
			set;
		}

		internal string RefreshToken
		{
			get
			{
				// Returns an empty string when the extensions block is missing. If the block is
				// present but has no refreshToken element, the result is null instead.
				if (this.Extension != null) { return this.Extension.RefreshToken; }
				else return string.Empty;
			}
		}

		[DataContract(Name="extensions", Namespace="http://account.nokia.example/schemas/rest/v1_0")]
		internal class Extensions
		{
			[DataMember(Name="refreshToken", Order=1)]
			internal string RefreshToken
			{
				get;
				set;
			}
		}
	}
}
