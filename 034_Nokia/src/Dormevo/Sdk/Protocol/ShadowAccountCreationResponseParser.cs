/*
 * Builds a shadow Account from a shadowAccountCreationResponse, taking the OAuth token, secret and
 * ttl from tokenInfo and the identity fields from userInfo. The expiry rule matches the external
 * sign-in parser: current UTC time, shifted by the engine's ServerTimeOffset only when that offset
 * is positive, plus ttl seconds. Missing optional fields come back as null here, not as empty
 * strings. A well-formed document with any other root produces a null result.
 */
namespace Nokia.Dormevo.Sdk.Protocol
{
    using System;
    using System.Globalization;
    using System.Xml.Linq;

    using Nokia.Dormevo.Sdk.Core;
    using Nokia.Dormevo.Sdk.Interface;
    using Nokia.Dormevo.Sdk.Utilities;
    using Nokia.Noa.Sdk.Protocol;
    using Nokia.Noa.Sdk.Core;
    using Nokia.Noa.Sdk.Interface;
    using Nokia.Noa.Sdk.Utilities;

    /// <summary>
    /// Parses shadow account creation responses.
    /// </summary>
    internal class ShadowAccountCreationResponseParser : ResponseParser
    {
        /// <summary>
        /// Defines namespace
        /// </summary>
        protected readonly XNamespace Namespace = "http://account.nokia.com/schemas/rest/v1_0";

        /// <summary>
        /// Parses the specified xml.
        /// </summary>
        /// <param name="xml">XML to be parsed.</param>
        /// <returns>Parsed response, as <see cref="Account"/>.</returns>
        internal override object Parse(string xml)
        {
            XDocument document = null;

            // No empty check precedes parsing; null, empty or malformed input all end as
            // ArgumentException naming xml.
            try
            {
                document = XDocument.Parse(xml);
            }
            catch
            {
                throw new ArgumentException("Invalid Xml Input.", "xml");
            }

            XElement shadowAccountCreationResponse = document.Element(this.Namespace + "shadowAccountCreationResponse");
            Account account = null;
            if (shadowAccountCreationResponse != null)
            {
                XElement tokenInfo = shadowAccountCreationResponse.Element(this.Namespace + "tokenInfo");
                XElement userInfo = shadowAccountCreationResponse.Element(this.Namespace + "userInfo");

                // Defaults used when tokenInfo is missing: ttl 0, so TokenExpiry equals the base
                // time.
                DateTime expireTime = DateTime.UtcNow;
                int timetoLive = 0;
                if (tokenInfo != null)
                {
                    // If tokenInfo exists, conditions/expires and conditions/ttl must both exist,
                    // since their Value is read directly; an unparsable ttl leaves 0.
                    DateTime.TryParse(
                        tokenInfo.Element(this.Namespace + "conditions").Element(this.Namespace + "expires").Value,
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.AdjustToUniversal,
                        out expireTime);

                    int.TryParse(
                        tokenInfo.Element(this.Namespace + "conditions").Element(this.Namespace + "ttl").Value,
                        out timetoLive);
                }

                DateTime serverTokenExpireTime = DateTime.UtcNow + NoaEngine.Instance.ServerTimeOffset;

                // Example: with a ServerTimeOffset of 0 and ttl 1800, both branches give roughly
                // now + 1800 s; a positive offset of 60 s gives now + 1860 s.
                DateTime tokenExpireTime = serverTokenExpireTime > DateTime.UtcNow
                                       ? serverTokenExpireTime + new TimeSpan(0, 0, 0, timetoLive)
                                       : DateTime.UtcNow + new TimeSpan(0, 0, 0, timetoLive);

                // userInfo is read directly here, so it must be present under the root; tokenInfo
                // may be absent. AccountType is always Shadow, whatever the reply says.
                account = new Account
                {
                    Oauth10Token = this.SafeElementParseString(tokenInfo != null ? tokenInfo.Element(this.Namespace + "token") : null),
                    TokenSecret = this.SafeElementParseString(tokenInfo != null ? tokenInfo.Element(this.Namespace + "tokenSecret") : null),
                    AccountId =
                        this.SafeElementParseString(userInfo.Element(this.Namespace + "accountId")),
                    UserName = this.SafeElementParseString(userInfo.Element(this.Namespace + "username")),
                    MobilePhoneNumber =
                        this.SafeElementParseString(userInfo.Element(this.Namespace + "mobile")),
                    EmailAddress = Punycode.ConvertPunycode(this.SafeElementParseString(userInfo.Element(this.Namespace + "email")), PunyCodeConverter.Decode),
                    MobileVerified =
                        this.SafeElementParseString(userInfo.Element(this.Namespace + "mobileVerified")),
                    EmailVerified =
                        this.SafeElementParseString(userInfo.Element(this.Namespace + "emailVerified")),
                    TokenExpiry = tokenExpireTime.ToUniversalTime(),
                    TimeToLive = timetoLive,
                    AccountType = NoAType.Shadow,
                };
            }

            // null when the root is missing; otherwise a populated Account.
            return account;
        }

        /// <summary>
        /// Parses xml element to a string
        /// </summary>
        /// <param name="element">The xml element.</param>
        /// <returns>The string value use element contain.</returns>
        private string SafeElementParseString(XElement element)
        {
            // Returns null for a missing element, so absent token, secret or userInfo children
            // leave the matching Account properties null.
            if (element != null)
            {
                return element.Value;
            }
            else
            {
                return null;
            }
        }
    }
}
