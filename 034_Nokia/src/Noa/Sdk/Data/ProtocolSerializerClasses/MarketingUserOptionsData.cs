/*
 * Request fragment that states marketing consent and is nested in the shadow account creation
 * request. The email and mobile members both report the same lower-cased MarketingConsent value,
 * read from the wrapped AuthenticationData at serialization time. serviceId is the only member
 * whose setter keeps what it receives.
 */
using System;
using System.Runtime.Serialization;

namespace Nokia.Noa.Sdk.Data.ProtocolSerializerClasses
{
	[DataContract(Name = "marketingConsent", Namespace = "http://account.nokia.example/schemas/rest/v1_0")]
	class MarketingUserOptionsData
	{
		private AuthenticationData _authData;
		private string _serviceId = "OneConsent";
		
		internal MarketingUserOptionsData(AuthenticationData authData)
		{
			this._authData = authData;
		}

		[DataMember(Order=0)]
		internal string email
		{
			get { return this._authData.MarketingConsent.ToString().ToLower(); }
			set {}
		}

		[DataMember(Order=1)]
		internal string mobile
		{
			get { return this._authData.MarketingConsent.ToString().ToLower(); }
			set {}
		}

		[DataMember(Order=2)]
		internal string serviceId
		{
			get { return _serviceId; }
			set
			{
				_serviceId = value;
			}
		}
	}
}
