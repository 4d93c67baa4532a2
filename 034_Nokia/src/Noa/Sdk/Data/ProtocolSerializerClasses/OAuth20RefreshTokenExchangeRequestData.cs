/*
 * Supplies the fields of an OAuth 2.0 refresh-token grant request. The client credentials come
 * from ClientConfiguration and the refresh token from the current ClientSession account. Each
 * value is read and URL-encoded through OAuthHelper when its getter is called, so the token stored
 * at that moment is the one used.
 */
using System;
using System.Security.Cryptography;
using Windows.Storage.Streams;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Data.ProtocolSerializerClasses
{
	class OAuth20RefreshTokenExchangeRequestData
	{
		internal string grant_type
		{
			get
			{
				return "refresh_token";
			}
		}

		internal string client_id
		{
			get
			{
				return _oauthHelper.UrlEncode(ClientConfiguration.ClientKey);
			}
		}

		internal string client_secret
		{
			get
			{
				return _oauthHelper.UrlEncode(ClientConfiguration.ClientSecret);
			}
		}

		internal string refresh_token
		{
			get
			{
				return _oauthHelper.UrlEncode(ClientSession.Account.TokenInfo.OAuth20RefreshToken);
			}
		}

		internal string checkTerms
		{
			get
			{
				return Boolean.TrueString.ToLower();
			}
		}

		private OAuthHelper _oauthHelper = new OAuthHelper();
	}
}
