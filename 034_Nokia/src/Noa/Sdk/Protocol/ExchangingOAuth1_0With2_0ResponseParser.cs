/*
 * Parses the oauth20AccessTokenResponse XML into an Account that carries only the OAuth 2.0 access
 * token and refresh token.
 */
using System;
using System.Xml.Linq;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;

namespace Nokia.Noa.Sdk.Protocol
{
    /// <summary>
    /// Exchanging OAuth1.0 with OAuth2.0 response parser.
    /// </summary>
    internal class ExchangingOAuth1_0With2_0ResponseParser : ResponseParser
    {
        protected readonly XNamespace Namespace = "http://account.vendor.example/schemas/rest/v1_0";
        
        internal override Object Parse(String xml)
        {
            // Empty input, unparsable XML and a document without the expected root each raise an
            // exception instead of returning an empty Account.
            if (string.IsNullOrEmpty(xml))
            {
                throw new ArgumentNullException("Token creation response cannot be empty.");
            }

            XDocument doc = null;
            try
            {
                doc = XDocument.Parse(xml);
            }
            catch
            {
                throw new ArgumentException("Invalid Xml Input.", "xml");
            }


            Account account = new Account();
            var authTokenResponse = doc.Element(Namespace + "oauth20AccessTokenResponse");

            if (authTokenResponse != null)
            {

                // The explicit string cast yields null when accessToken is missing, but extensions
                // must be present because its refreshToken child is read from it directly.
                account.Oauth20Token = (string) authTokenResponse.Element(Namespace + "accessToken");
                var authExtense = authTokenResponse.Element(Namespace + "extensions");
                account.OAuth20RefreshToken = (string)authExtense.Element(Namespace + "refreshToken");
            }
            else
            {
                throw new ArgumentException("Invalid Xml Input.", "xml");
            }
            return account;
        }
        
    }
}
