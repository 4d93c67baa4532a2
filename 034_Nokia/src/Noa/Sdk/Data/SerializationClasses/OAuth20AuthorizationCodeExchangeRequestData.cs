/*
 * Holds the fields of an OAuth 2.0 authorization-code exchange: a fixed grant type, the client
 * credentials from ClientConfig, the code, the redirect URI and a fixed checkTerms flag.
 */
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;
using System.Web;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    class OAuth20AuthorizationCodeExchangeRequestData
    {
        private readonly string _code;
        private readonly string _redirectUri;
        private OAuthHelper _oauthHelper = new OAuthHelper();

        internal OAuth20AuthorizationCodeExchangeRequestData(
            string code, string redirectUri)
        {
            _code = _oauthHelper.UrlEncode(code);
            // Decoding twice turns a doubly encoded URI back into plain text, for example "%253A"
            // becomes "%3A" and then ":"; the code, by contrast, is URL-encoded.
            _redirectUri = HttpUtility.UrlDecode(HttpUtility.UrlDecode(redirectUri));
        }

        internal string grant_type
        {
            get { return "authorization_code"; }
        }

        internal string client_id
        {
            // The value is encoded on every read, so a change to ClientConfig shows up at once.
            get { return _oauthHelper.UrlEncode(ClientConfig.ConsumerKey); }
        }

        internal string client_secret
        {
            get { return _oauthHelper.UrlEncode(ClientConfig.ConsumerSecret); }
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
