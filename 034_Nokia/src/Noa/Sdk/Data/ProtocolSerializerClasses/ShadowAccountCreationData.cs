/*
 * Builds the request body for creating a shadow account after an external sign-in. As the
 * serializer reads each member, ShadowAccountCreationData checks the mandatory values. It also
 * builds the nested UserInfo and MarketingUserOptionsData from the same AuthenticationData on
 * first read and caches them. A missing mandatory value is logged and raises ArgumentNullException
 * during serialization. The setters are empty, so incoming values are discarded.
 */
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Utilities;
using System;
using System.Runtime.Serialization;

namespace Nokia.Noa.Sdk.Data.ProtocolSerializerClasses
{
	[DataContract(Name = "shadowAccountCreationRequest", Namespace = "http://account.nokia.example/schemas/rest/v1_0")]
	class ShadowAccountCreationData : BaseSerializer
	{
		private UserInfo _userInfo;
		private MarketingUserOptionsData _mktUserOptions;
		private AuthenticationData _authData;
		
		internal ShadowAccountCreationData(AuthenticationData authData)
		{
			this._authData = authData;
		}

		[DataMember(Order=0)]
		internal string partnerID
		{
			get
			{
				if (string.IsNullOrEmpty(this._authData.PartnerId))
				{
					Logger.Log(this, "Mandatory parameter PartnerId value missing");
					throw new ArgumentNullException();
				}
				return this._authData.PartnerId;
			}
			set {}
		}

		[DataMember(Order=1)]
		internal string externalTokenKey
		{
			get
			{
				if (string.IsNullOrEmpty(this._authData.ExternalTokenKey))
				{
					Logger.Log(this, "Mandatory parameter ExternalTokenKey value missing");
					throw new ArgumentNullException();
				}
				return this._authData.ExternalTokenKey;
			}
			set {}
		}

		[DataMember(Order=2, EmitDefaultValue=false)]
		internal UserInfo userData
		{
			get
			{
				// UserInfo is created only when EmailOrUserName is present and is then cached.
				// Without it, serialization stops here with ArgumentNullException.
				if (null == this._userInfo)
				{
					if (!string.IsNullOrEmpty(this._authData.EmailOrUserName))
					{
						this._userInfo = new UserInfo(this._authData);
					}
					else
					{
						Logger.Log(this, "Mandatory parameter EmailOrUserName value missing");
						throw new ArgumentNullException();
					}
				}
				return this._userInfo;
			}
			set {}
		}

		[DataMember(Order=3)]
		internal string clientKey
		{
			// Read from ClientConfiguration on each access and sent as is, without encoding.
			get{ return ClientConfiguration.ClientKey; }
			set {}
		}

		[DataMember(Order=4)]
		internal MarketingUserOptionsData marketingConsent
		{
			get
			{
				if (null == this._mktUserOptions)
				{
					// Shares the same AuthenticationData, so the consent sent is its
					// MarketingConsent value at serialization time.
					this._mktUserOptions = new MarketingUserOptionsData (this._authData);
				}

				return this._mktUserOptions;
			}
			set {}
		}


		[DataMember(Order=5)]
		internal string sendVerification
		{
		 get { return Boolean.TrueString.ToLower(); }
		 set {}
		}
	}

	/// <summary>
	/// Optional personal details for the shadow account. Each getter returns null for a null or
	/// empty source value. EmitDefaultValue = false then leaves that element out of the body rather
	/// than sending an empty one.
	/// </summary>
	[DataContract(Name = "userData", Namespace = "http://account.nokia.example/schemas/rest/v1_0")]
	class UserInfo
	{ 
		private AuthenticationData _authData;

		internal UserInfo(AuthenticationData authData)
		{
			this._authData = authData;
		}
		[DataMember(Order=0, EmitDefaultValue = false)]
		internal string email
		{
			get
			{
				if (!string.IsNullOrEmpty(this._authData.EmailOrUserName))
				{
					// Encoded with Punycode.ConvertPunycode, the same way the login is encoded in
					// the external sign-in request.
					return Punycode.ConvertPunycode(this._authData.EmailOrUserName, PunyCodeConverter.Encode);
				}
				return null;
			}
		 set {}
		}

		[DataMember(Order=1, EmitDefaultValue = false)]
		internal string firstName
		{
			get
			{
				if (!string.IsNullOrEmpty(this._authData.FirstName))
				{
					return this._authData.FirstName;
				}
				return null;
			}
		 set {}
		}

		[DataMember(Order=2, EmitDefaultValue = false)]
		internal string lastName
		{
			get
			{
				if (!string.IsNullOrEmpty(this._authData.LastName))
				{
					return this._authData.LastName;
				}
				return null;
			}
		 set {}
		}

		[DataMember(Order=3, EmitDefaultValue = false)]
		internal string language
		{
			get
			{
				if (!string.IsNullOrEmpty(this._authData.Language))
				{
					return this._authData.Language;
				}
				return null;
			}
		 set {}
		}

		[DataMember(Order=4, EmitDefaultValue = false)]
		internal string gender
		{
			get
			{
				if (!string.IsNullOrEmpty(this._authData.Gender))
				{
					// Gender is lower-cased before sending; for example, "Male" becomes "male".
					return this._authData.Gender.ToLower();
				}
				return null;
			}
		 set {}
		}
	}
}
