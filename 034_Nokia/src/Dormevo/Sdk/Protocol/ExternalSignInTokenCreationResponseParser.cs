/*
 * Turns the XML reply to an external sign-in token request into a
 * PartnerAuthenticationResponseData. That result can carry up to four things: a DormeVo Account
 * built from userInfo, accessTokenInfo and termsInfo, a partner profile, a flag saying whether a
 * Nokia account exists, and an external token key. Every section except the root is optional. An
 * absent section leaves the account or profile null, the flag false and the key empty. Token
 * expiry is computed from the current UTC time, the engine's shared ServerTimeOffset and the ttl
 * value. Missing leaf elements are read through SafeElementParseString, which yields empty
 * strings.
 */
namespace Nokia.Dormevo.Sdk.Protocol
{
    using System;
    using System.Globalization;
    using System.Xml.Linq;

    using Nokia.Dormevo.Sdk.Core;
    using Nokia.Dormevo.Sdk.Data;
    using Nokia.Dormevo.Sdk.Interface;
    using Nokia.Dormevo.Sdk.Utilities;
    using Nokia.Noa.Sdk.Protocol;
    using Nokia.Noa.Sdk.Core;
    using Nokia.Noa.Sdk.Data;
    using Nokia.Noa.Sdk.Interface;
    using Nokia.Noa.Sdk.Utilities;

    /// <summary>
    /// Parses external sign-in token creation responses.
    /// </summary>
    internal class ExternalSignInTokenCreationResponseParser : ResponseParser
    {
        /// <summary>
        /// Defines namespace
        /// </summary>
        protected readonly XNamespace Namespace = "http://account.nokia.com/schemas/rest/v1_0";

        /// <summary>
        /// Parses the specified xml.
        /// </summary>
        /// <param name="xml">XML to be parsed.</param>
        /// <returns>Parsed response, as <see cref="PartnerAuthenticationResponseData"/>.</returns>
        internal override object Parse(string xml)
        {
            XDocument document = null;
            string externalTokenKey = string.Empty;
            bool nokiaAccountExist = false;

            // Null or empty input is rejected up front with ArgumentNullException; malformed
            // markup is reported separately as ArgumentException below.
            if (string.IsNullOrEmpty(xml))
            {
                throw new ArgumentNullException("Extenal SignIn Token Creation Response Xml cannot be empty;");
            }

            // Any parse failure, whatever its exception type, is rethrown as ArgumentException
            // naming xml, so callers see one exception type for bad markup.
            try
            {
                document = XDocument.Parse(xml);
            }
            catch
            {
                throw new ArgumentException("Invalid Xml Input.", "xml");
            }

            // Every lookup is namespaced, so an element with the right local name in another
            // namespace is not found. The root must be present, since the lookups below call
            // Element on it without a null check.
            XElement externalSignInTokenCreationResponse = document.Element(this.Namespace + "externalSignInTokenCreationResponse");

            XElement nokiaAccountElement = externalSignInTokenCreationResponse.Element(this.Namespace + "nokiaAccountExists");
            
            // External token key if DormeVo and partner account are not linked
            XElement externalTokenKeyElement = externalSignInTokenCreationResponse.Element(this.Namespace + "externalTokenKey");

            XElement accessTokenInfo = externalSignInTokenCreationResponse.Element(this.Namespace + "accessTokenInfo");
            XElement userInfoElement = externalSignInTokenCreationResponse.Element(this.Namespace + "userInfo");

            // DormeVo ToS info
            XElement termsInfoElement = externalSignInTokenCreationResponse.Element(this.Namespace + "termsInfo");

            // Partner profile if DormeVo and partner user accounts are linked
            XElement partnerProfileElement = externalSignInTokenCreationResponse.Element(this.Namespace + "partnerUserProfile");
            // Stays null unless the reply carries partnerUserProfile; when it is present, each
            // absent child becomes an empty string.
            PartnerProfileData partnerProfileData = null;
            if (partnerProfileElement != null)
            {
                partnerProfileData = new PartnerProfileData();
                partnerProfileData.PartnerId = this.SafeElementParseString(partnerProfileElement.Element(this.Namespace + "id"));
                // The email arrives punycode-encoded and is decoded before storing, matching the
                // Encode step that builders such as ShadowAccountCreationRequestBuilder apply to
                // outgoing emails.
                partnerProfileData.Email = Punycode.ConvertPunycode(this.SafeElementParseString(partnerProfileElement.Element(this.Namespace + "email")), PunyCodeConverter.Decode);
                partnerProfileData.FirstName = this.SafeElementParseString(partnerProfileElement.Element(this.Namespace + "first_name"));
                partnerProfileData.LastName = this.SafeElementParseString(partnerProfileElement.Element(this.Namespace + "last_name"));
                partnerProfileData.Language = this.SafeElementParseString(partnerProfileElement.Element(this.Namespace + "language"));
                partnerProfileData.Gender = this.SafeElementParseString(partnerProfileElement.Element(this.Namespace + "gender"));
            }

            // Defaults used when accessTokenInfo is absent: a ttl of 0 makes the expiry equal to
            // the base time computed below.
            DateTime expireTime = DateTime.UtcNow;
            int timetoLive = 0;
            Account account = null;
            if (accessTokenInfo != null)
            {
                // When accessTokenInfo is present, conditions with both expires and ttl children
                // must exist, because their Value is read directly. The TryParse results are not
                // checked, so an unreadable value falls back to the type's default.
                DateTime.TryParse(
                    accessTokenInfo.Element(this.Namespace + "conditions").Element(this.Namespace + "expires").Value,
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.AdjustToUniversal,
                    out expireTime);

                // ttl is taken as seconds; a non-numeric value leaves timetoLive at 0.
                int.TryParse(
                    accessTokenInfo.Element(this.Namespace + "conditions").Element(this.Namespace + "ttl").Value,
                    out timetoLive);
            }

            DateTime serverTokenExpireTime = DateTime.UtcNow + NoaEngine.Instance.ServerTimeOffset;

            // The base time is shifted by ServerTimeOffset only when that offset is positive;
            // otherwise plain UTC now is used. Example: an offset of +30 s with ttl 3600 gives now
            // + 3630 s, while an offset of −30 s with ttl 3600 gives now + 3600 s.
            DateTime tokenExpireTime = serverTokenExpireTime > DateTime.UtcNow
                                           ? serverTokenExpireTime + new TimeSpan(0, 0, 0, timetoLive)
                                           : DateTime.UtcNow + new TimeSpan(0, 0, 0, timetoLive);

            // DormeVo userinfo if exists
            if (userInfoElement != null)
            {
                // An Account is created only when userInfo is present. Without it, the token,
                // secret and ToS data read below are not kept anywhere in the result.
                account = new Account
                {
                    AccountId =
                        this.SafeElementParseString(userInfoElement.Element(this.Namespace + "accountId")),
                    UserName = this.SafeElementParseString(userInfoElement.Element(this.Namespace + "username")),
                    MobilePhoneNumber =
                        this.SafeElementParseString(userInfoElement.Element(this.Namespace + "mobile")),
                    EmailAddress = Punycode.ConvertPunycode(this.SafeElementParseString(userInfoElement.Element(this.Namespace + "email")), PunyCodeConverter.Decode),
                    MobileVerified =
                        this.SafeElementParseString(userInfoElement.Element(this.Namespace + "mobileVerified")),
                    EmailVerified =
                        this.SafeElementParseString(userInfoElement.Element(this.Namespace + "emailVerified")),
                    TokenExpiry = tokenExpireTime.ToUniversalTime(),
                    TimeToLive = timetoLive,
                };

                var extensionsElement = userInfoElement.Element(this.Namespace + "extensions");
                // Accounts default to Normal. Only the exact, case-sensitive text shadow in
                // extensions/accountType marks a shadow account.
                account.AccountType = NoAType.Normal;
                if (extensionsElement != null)
                {
                    var accountType = this.SafeElementParseString(
                        extensionsElement.Element(this.Namespace + "accountType"));
                    if (accountType == "shadow")
                    {
                        account.AccountType = NoAType.Shadow;
                    }
                }
            }

            // An absent key element yields an empty string, not null.
            externalTokenKey = this.SafeElementParseString(externalTokenKeyElement);

            bool isExist;

            // Check nokia account exist
            if (nokiaAccountElement != null
                && bool.TryParse(this.SafeElementParseString(nokiaAccountElement), out isExist))
            {
                // Stays false unless the element exists and holds a Boolean literal; bool.TryParse
                // accepts true or false in any letter case.
                nokiaAccountExist = isExist;
            }

            // Save ToS information to DormeVo user account object
            bool hasAccptedTos, hasAccptedServiceSpecificTos, hasAccptedPrivacyPolicy;
            // ToS flags are copied only when both termsInfo and an account exist. A missing or
            // unparsable flag is stored as false, because TryParse sets its out value to false on
            // failure.
            if (termsInfoElement != null && account != null)
            {
                bool.TryParse(this.SafeElementParseString(termsInfoElement.Element(this.Namespace + "hasAcceptedTos")), out hasAccptedTos);
                bool.TryParse(this.SafeElementParseString(termsInfoElement.Element(this.Namespace + "hasAcceptedServiceSpecificTos")), out hasAccptedServiceSpecificTos);
                bool.TryParse(this.SafeElementParseString(termsInfoElement.Element(this.Namespace + "hasAcceptedPrivacyPolicy")), out hasAccptedPrivacyPolicy);

                account.HasAcceptedTos = hasAccptedTos;
                account.HasAcceptedServiceSpecificTos = hasAccptedServiceSpecificTos;
                account.HasAcceptedPrivacyPolicy = hasAccptedPrivacyPolicy;
            }

            if (accessTokenInfo != null && account != null)
            {
                int.TryParse(accessTokenInfo.Element(this.Namespace + "conditions").Element(this.Namespace + "ttl").Value, out timetoLive);
                // Token and secret are attached only when an account was built; missing child
                // elements become empty strings.
                account.Oauth10Token = this.SafeElementParseString(accessTokenInfo.Element(this.Namespace + "token"));
                account.TokenSecret = this.SafeElementParseString(accessTokenInfo.Element(this.Namespace + "tokenSecret"));
            }

            // Build response data
            var parserData = new PartnerAuthenticationResponseData(account, partnerProfileData, nokiaAccountExist, externalTokenKey);
                        
            // The account and the partner profile in the result may each be null, so callers must
            // check both.
            return parserData;
        }

        /// <summary>
        /// Parses xml element to a string
        /// </summary>
        /// <param name="element">The xml element.</param>
        /// <returns>The string value use element contain.</returns>
        private string SafeElementParseString(XElement element)
        {
            // Missing elements map to an empty string here, unlike the registration-error and
            // shadow-account parsers, which return null.
            if (element != null)
            {
                return element.Value;
            }

            return string.Empty;
        }
    }
}
