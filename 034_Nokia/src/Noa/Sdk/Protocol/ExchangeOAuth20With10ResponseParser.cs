/*
 * Reads the tokenInfoResponse XML from a token lookup into an Account holding the OAuth 1.0 token,
 * its secret, user details and expiry. The document must contain tokenInfoResponse with tokenInfo,
 * including conditions/expires and conditions/ttl, and userInfo. Among the elements read, only
 * extensions and the individual leaf values may be absent, and absent leaves come through as null.
 * The expiry is computed locally from ttl and the engine's server time offset.
 */
using System;
using System.Globalization;
using System.Xml.Linq;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Protocol
{
    internal class ExchangeOAuth20With10ResponseParser : ResponseParser
    {
        protected readonly XNamespace Namespace = "http://account.vendor.example/schemas/rest/v1_0";

        internal override object Parse(String xml)
        {
            XDocument doc = null;
            try
            {
                // Any parse failure is rethrown as ArgumentException naming the xml parameter, so
                // callers see one exception type for malformed input.
                doc = XDocument.Parse(xml);
            }
            catch
            {
                throw new ArgumentException("Invalid Xml Input.", "xml");
            }

            var tokenInfoResponse = doc.Element(Namespace + "tokenInfoResponse");
            var tokenInfo = tokenInfoResponse.Element(Namespace + "tokenInfo");
            var userInfo = tokenInfoResponse.Element(Namespace + "userInfo");
            var termsInfo = tokenInfoResponse.Element(Namespace + "termsInfo");
            var extensions = userInfo.Element(Namespace + "extensions");

            DateTime tokenExpireDate = DateTime.UtcNow;
            int timeToLive = 0;

            DateTime.TryParse(tokenInfo.Element(Namespace + "conditions").Element(Namespace + "expires").Value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out tokenExpireDate);
            // If ttl is not a valid integer, TryParse leaves timeToLive at 0, which gives an
            // expiry of the current time.
            int.TryParse(tokenInfo.Element(Namespace + "conditions").Element(Namespace + "ttl").Value, out timeToLive);
            DateTime serverDateTime = DateTime.UtcNow + NoaEngine.Instance.ServerTimeOffset;
            DateTime expireDate;
            // Only a positive server offset is applied: with an offset of +30 s and ttl 3600,
            // expiry is now + 3630 s; with an offset of −30 s it is now + 3600 s.
            if (serverDateTime > DateTime.UtcNow)
                expireDate = serverDateTime + new TimeSpan(0, 0, 0, timeToLive);
            else
                expireDate = DateTime.UtcNow + new TimeSpan(0, 0, 0, timeToLive);

            var account = new Account
                              {
                                  Oauth10Token = SafeElementParseString(tokenInfo.Element(Namespace + "token")),
                                  TokenSecret = SafeElementParseString(tokenInfo.Element(Namespace + "tokenSecret")),
                                  AccountId = SafeElementParseString(userInfo.Element(Namespace + "accountId")),
                                  UserName = SafeElementParseString(userInfo.Element(Namespace + "username")),
                                  MobilePhoneNumber = SafeElementParseString(userInfo.Element(Namespace + "mobile")),
                                  EmailAddress = Punycode.ConvertPunycode(SafeElementParseString(userInfo.Element(Namespace + "email")), PunyCodeConverter.Decode),
                                  MobileVerified = SafeElementParseString(userInfo.Element(Namespace + "mobileVerified")),
                                  EmailVerified = SafeElementParseString(userInfo.Element(Namespace + "emailVerified")),
                                  TokenExpiry = expireDate.ToUniversalTime(),
                                  TimeToLive = timeToLive
                              };

            // Accounts default to Normal; only an extensions/accountType value of exactly "shadow"
            // marks the account as Shadow.
            account.AccountType = NoAType.Normal;
            if (extensions != null)
            {
                string accountType = SafeElementParseString(extensions.Element(Namespace + "accountType"));
                if (accountType == "shadow")
                    account.AccountType = NoAType.Shadow;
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
