/*
 * Turns a form-encoded token response such as "access_token=a&expires_in=3600&refresh_token=r"
 * into an Account, splitting on '&' into pairs and then on '=' into key and value.
 */
using System;
using System.Xml.Linq;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Utilities;
namespace Nokia.Noa.Sdk.Protocol
{

    internal class ClaimAccessTokenCreationWithRefreshTokenResponseParser : ResponseParser
    {
        internal override object Parse(String responseXml)
        {
            Account account = new Account();

            var responseText = responseXml;
            var tokenResponsePairs = responseText.Split('&');
            foreach (var tokenResponsePair in tokenResponsePairs)
            {
                var keyValuePair = tokenResponsePair.Split('=');
                // Keys are matched by substring in this order, so a key containing "access_token"
                // is taken as the access token before the other checks run; keys matching none of
                // the three are ignored.
                if (keyValuePair[0].Contains("access_token"))
                {
                    account.Oauth20Token = UrlEncoderDecoder.CustomUrlDecode(keyValuePair[1]);
                }
                else if (keyValuePair[0].Contains("expires_in"))
                {
                    // expires_in is stored as TimeToLive exactly as the server sends it, e.g.
                    // "3600" gives 3600.
                    account.TimeToLive = Convert.ToInt32(keyValuePair[1]);
                }
                else if (keyValuePair[0].Contains("refresh_token"))
                {
                    account.OAuth20RefreshToken = UrlEncoderDecoder.CustomUrlDecode(keyValuePair[1]);
                }
            }

            return account;
        }
        private string SafeElementParseString(XElement element)
        {
            if (element != null) return element.Value;
            return null;
        }
    }
}
