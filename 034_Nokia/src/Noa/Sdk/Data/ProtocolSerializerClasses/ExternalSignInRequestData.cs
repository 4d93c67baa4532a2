/*
 * Builds the request body for signing in with an external account. Each data member is computed
 * from the wrapped AuthenticationData when the serializer reads it. A missing mandatory value is
 * logged and raises ArgumentNullException during serialization, not at construction. The setters
 * are empty, so any incoming value is discarded.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Data.ProtocolSerializerClasses
{
	[DataContract(Name = "externalSignInTokenCreationRequest", Namespace = "http://account.nokia.example/schemas/rest/v1_0")]
	class ExternalSignInRequestData : BaseSerializer
	{
		private AuthenticationData _authData;

		internal ExternalSignInRequestData(AuthenticationData authData)
		{
			this._authData = authData;
		}

		[DataMember(Order = 0)]
		internal string partnerId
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
			set
			{
			}
		}

		[DataMember(Order = 1)]
		internal string loginId
		{
			get
			{
				if (string.IsNullOrEmpty(this._authData.EmailOrUserName))
				{
					Logger.Log(this, "Mandatory parameter EmailOrUserName value missing");
					throw new ArgumentNullException();
				}
				// The login id is converted with Punycode.ConvertPunycode in Encode mode before it
				// is sent, so it does not go out exactly as typed.
				return Punycode.ConvertPunycode(this._authData.EmailOrUserName, PunyCodeConverter.Encode);
			}
			set
			{
			}
		}

		[DataMember(Order = 2)]
		internal string password
		{
			get
			{
				if (string.IsNullOrEmpty(this._authData.Password))
				{
					Logger.Log(this, "Mandatory parameter Password value missing");
					throw new ArgumentNullException();
				}
				return this._authData.Password;
			}
			set
			{
			}
		}

		private PartnerInfo _partnerInfo;
		[DataMember(Order = 3, EmitDefaultValue = false)]
		internal PartnerInfo partnerInformation
		{
			get
			{
				// The PartnerInfo is built once and cached. Its key is always "deviceId", so the
				// check can fail only when the hashed device identifier is null or empty. The
				// cache is cleared before throwing, so a later read builds and checks it again.
				if (this._partnerInfo == null)
				{
					this._partnerInfo = new PartnerInfo();
					if (string.IsNullOrEmpty(this._partnerInfo.key) ||
						string.IsNullOrEmpty(this._partnerInfo.value))
					{
						Logger.Log(this, "Mandatory parameter PartnerInfo key/value missing");
						this._partnerInfo = null;
						throw new ArgumentNullException();
					}
				}
				return this._partnerInfo;
			}
			set
			{
			}
		}

		[DataMember(Order = 4)]
		internal string checkTerms
		{
			// This is always the text "true", which is Boolean.TrueString ("True") lower-cased.
			get { return Boolean.TrueString.ToLower(); }
			set {}
		}
	}

	[DataContract(Name = "partnerInformation", Namespace = "http://account.nokia.example/schemas/rest/v1_0")]
	class PartnerInfo
	{
		[DataMember(Order = 0)]
		internal string key
		{
			get { return this.partnerInfo.Key; }
			set {}
		}

		[DataMember(Order = 1)]
		internal string value
		{
			get
			{
				return this.partnerInfo.Value;
			}
			set {}
		}

		/// <summary>
		/// Both properties read this pair. Its value comes from PlatformServices when the
		/// PartnerInfo is created.
		/// </summary>
		private KeyValuePair<string, string> partnerInfo =
										new KeyValuePair<string, string> ("deviceId", PlatformServices.GetHashedUniqueDeviceIdentifier());
	}
}
