/*
 * Turns the XML reply to a token-creation request into an Account holding the token, its secret,
 * user details, terms-acceptance flags and account type. The token's expiry is taken from its
 * time-to-live in seconds, counted from either the local clock or the server-corrected clock,
 * whichever is later. Optional elements are read through a helper that gives null when the element
 * is missing.
 */
using System;
using System.Xml.Linq;
using System.Xml;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;
using System.Globalization;

namespace Nokia.Noa.Sdk.Protocol
{
    internal class ClaimAccessTokenCreationWithUserCredentialsResponseParser : ResponseParser
    {
        protected readonly XNamespace Namespace = (XNamespace)"http://account.nokia.com/schemas/rest/v1_0";
        /// <summary>
        /// Expects a root "tokenCreationResponse" with "tokenInfo", "userInfo" and "termsInfo"
        /// children, and "conditions" holding "expires" and "ttl". These are read without null
        /// checks, so the reply must contain them.
        /// </summary>
        internal override object Parse(string xml)
        {
            XDocument doc = null;
            try
            {
                doc = XDocument.Parse(xml);
            }
            catch
            {
                // Any failure to parse the XML is reported as an ArgumentException naming "xml".
                throw new ArgumentException("Invalid Xml Input.", "xml");
            }

            XElement responseElement = doc.Element(Namespace + "tokenCreationResponse");
            XElement tokenInfoElement = responseElement.Element(Namespace + "tokenInfo");
            XElement userInfoElement = responseElement.Element(Namespace + "userInfo");
            XElement termsInfoElement = responseElement.Element(Namespace + "termsInfo");

            DateTime expiryTime = DateTime.UtcNow;
            int timeToLive = 0;
            DateTime.TryParse(tokenInfoElement.Element(Namespace + "conditions").Element(Namespace + "expires").Value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out expiryTime);
            // If "ttl" is not an integer, timeToLive stays 0 and the token expires at the moment
            // of parsing.
            int.TryParse(tokenInfoElement.Element(Namespace + "conditions").Element(Namespace + "ttl").Value, out timeToLive);

            // ServerTimeOffset shifts the local UTC clock toward the server's clock.
            DateTime correctedUtcTime = DateTime.UtcNow + NoaEngine.Instance.ServerTimeOffset;

            DateTime expiryDateTimeByServer;
            // A positive offset counts the ttl from the corrected time; otherwise from local time.
            // Example: with ttl 3600, an offset of +30s gives an expiry of now plus 3630s, and an
            // offset of -30s gives now plus 3600s.
            if (correctedUtcTime > DateTime.UtcNow)
            {
                expiryDateTimeByServer = correctedUtcTime + new TimeSpan(0, 0, 0, timeToLive);
            }
            else
            {
                expiryDateTimeByServer = DateTime.UtcNow + new TimeSpan(0, 0, 0, timeToLive);
            }

            bool hasAcceptedTOS, hasAcceptedSTOS, hasAcceptedPP;
            // bool.TryParse yields false for null or unparsable text, so a missing terms element
            // reads as not accepted.
            bool.TryParse(SafeElementParseString(termsInfoElement.Element(Namespace + "hasAcceptedTos")), out hasAcceptedTOS);
            bool.TryParse(SafeElementParseString(termsInfoElement.Element(Namespace + "hasAcceptedServiceSpecificTos")), out hasAcceptedSTOS);
            bool.TryParse(SafeElementParseString(termsInfoElement.Element(Namespace + "hasAcceptedPrivacyPolicy")), out hasAcceptedPP);

            var ret = new Account
            {
                Oauth10Token = SafeElementParseString(tokenInfoElement.Element(Namespace + "token")),
                TokenSecret = SafeElementParseString(tokenInfoElement.Element(Namespace + "tokenSecret")),
                AccountId = SafeElementParseString(userInfoElement.Element(Namespace + "accountId")),
                UserName = SafeElementParseString(userInfoElement.Element(Namespace + "username")),
                MobilePhoneNumber = SafeElementParseString(userInfoElement.Element(Namespace + "mobile")),
                EmailAddress = Punycode.ConvertPunycode(SafeElementParseString(userInfoElement.Element(Namespace + "email")), PunyCodeConverter.Decode),
                MobileVerified = SafeElementParseString(userInfoElement.Element(Namespace + "mobileVerified")),
                EmailVerified = SafeElementParseString(userInfoElement.Element(Namespace + "emailVerified")),
                TokenExpiry = expiryDateTimeByServer.ToUniversalTime(),
                TimeToLive = timeToLive,
                HasAcceptedTos = hasAcceptedTOS,
                HasAcceptedServiceSpecificTos = hasAcceptedSTOS,
                HasAcceptedPrivacyPolicy = hasAcceptedPP,
            };

            //Parse extensions info.

            XElement extensionsElement = userInfoElement.Element(Namespace + "extensions");

            // The account type stays Normal unless "extensions/accountType" is exactly "shadow",
            // compared case-sensitively.
            ret.AccountType = NoAType.Normal;

            if (extensionsElement != null)
            {
                var accountType = SafeElementParseString(extensionsElement.Element(Namespace + "accountType"));          
                if (accountType == "shadow")
                {
                    ret.AccountType = NoAType.Shadow;
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns null when the element is absent, so callers can read optional elements without a
        /// null check.
        /// </summary>
        private string SafeElementParseString(XElement element)
        {
            if (element != null)
            {
                return element.Value;
            }
            return null;
        }
    }
}
