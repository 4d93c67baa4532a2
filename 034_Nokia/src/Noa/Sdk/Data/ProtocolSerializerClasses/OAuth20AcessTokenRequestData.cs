/*
 * Supplies the fields of an OAuth 2.0 password-grant token request. Each getter reads
 * ClientConfiguration or the wrapped AuthenticationData at the moment it is called and checks the
 * mandatory value. It then returns the value URL-encoded through OAuthHelper, ready for a
 * form-encoded body. An empty value is logged and raises ArgumentNullException.
 */
using System;
using System.Security.Cryptography;
using Windows.Storage.Streams;

using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Protocol;

namespace Nokia.Noa.Sdk.Data.ProtocolSerializerClasses
{
	class OAuth20AcessTokenRequestData
	{
		internal OAuth20AcessTokenRequestData(AuthenticationData authData)
		{
			this._authData = authData;
		}

		private AuthenticationData _authData;
		private OAuthHelper _oauthHelper = new OAuthHelper();

		internal string grant_type
		{
			get
			{
				// This fixed grant type tells the token endpoint to expect a username and
				// password.
				return "password";
			}
		}

		internal string client_id
		{
			get
			{
				if (string.IsNullOrEmpty(ClientConfiguration.ClientKey))
				{
					Logger.Log(this, "Mandatory parameter ClientKey value missing");
					throw new ArgumentNullException();
				}
				return _oauthHelper.UrlEncode(ClientConfiguration.ClientKey);
			}
		}

		internal string client_secret
		{
			get
			{
				if (string.IsNullOrEmpty(ClientConfiguration.ClientSecret))
				{
					Logger.Log(this, "Mandatory parameter ClientSecret value missing");
					throw new ArgumentNullException();
				}
				return _oauthHelper.UrlEncode(ClientConfiguration.ClientSecret);
			}
		}

		internal string username
		{
			get
			{
				if (string.IsNullOrEmpty(this._authData.EmailOrUserName))
				{
					Logger.Log(this, "Mandatory parameter EmailOrUserName value missing");
					throw new ArgumentNullException();
				}
				// Punycode encoding runs before URL encoding, so the escaped text is the Punycode
				// form of the name.
				String encodedData = Punycode.ConvertPunycode(this._authData.EmailOrUserName, PunyCodeConverter.Encode);
				return _oauthHelper.UrlEncode(encodedData);
			}
		}

		internal string password
		{
			get
			{
				if (string.IsNullOrEmpty(this._authData.Password))
				{
					Logger.Log(this, "Mandatory parameter Password value missing");
					throw new ArgumentNullException();
				}
				return _oauthHelper.UrlEncode(this._authData.Password);
			}
		}

		internal string checkTerms
		{
			get
			{
				// This is always "true" and, unlike the other fields, it is returned without URL
				// encoding.
				return Boolean.TrueString.ToLower();
			}
		}
	}
}
