/*
 * Gathers the OAuth 2.0 authorization-code grant fields for exchanging a code, using the client
 * key and secret from ClientConfiguration. Unlike the neighbouring request types, it has no data
 * contract attributes.
 */
using System;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Protocol;

namespace Nokia.Noa.Sdk.Data.ProtocolSerializerClasses
{
    internal class AuthorizationCodeExchangeRequestData
    {
        private readonly string _code;
        private readonly string _redirectUri;

        private OAuthHelper _oauthHelper = new OAuthHelper();

        internal AuthorizationCodeExchangeRequestData(string code, string redirectUri)
        {
            // The code is URL-encoded once here, while client_id and client_secret are encoded
            // again on every read.
            _code = _oauthHelper.UrlEncode(code);
            // Decoded twice with the custom decoder, so a URI that was encoded twice comes out
            // fully decoded.
            _redirectUri = UrlEncoderDecoder.CustomUrlDecode(UrlEncoderDecoder.CustomUrlDecode(redirectUri));
        }

        internal string grant_type
        {
            get { return "authorization_code"; }
        }

        internal string client_id
        {
            get { return _oauthHelper.UrlEncode(ClientConfiguration.ClientKey); }
        }

        internal string client_secret
        {
            get { return _oauthHelper.UrlEncode(ClientConfiguration.ClientSecret); }
        }

        internal string code
        {
            get { return _code; }
        }

        internal string redirect_uri
        {
            get { return _redirectUri; }
        }

        internal string checkTerms
        {
            get { return bool.TrueString.ToLower(); }
        }
    }
}
