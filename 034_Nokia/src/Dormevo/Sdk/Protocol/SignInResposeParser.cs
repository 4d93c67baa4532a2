/*
 * Turns a successful token creation response into an Account. Parse rejects malformed XML. It then
 * reads the token, its expiry and time to live, the user details and three acceptance flags from
 * the tokenInfo, userInfo and termsInfo sections, turning absent leaf elements into null or false.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;

using Nokia.Dormevo.Sdk.Data;
using Nokia.Dormevo.Sdk.Interface;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Interface;

namespace Nokia.Dormevo.Sdk.Protocol
{
    internal class SignInResposeParser : ResponseParser
    {
        protected readonly XNamespace _ns = "http://account.nokia.com/schemas/rest/v1_0";

        #region Internal methods

        internal override object Parse(string xml)
        {
            XDocument xDocument = null;

            try
            {
                xDocument = XDocument.Parse(xml);
            }
            catch
            {
                throw new ArgumentException("Invalid Xml Input.", "xml");
            }

            // The root must be tokenCreationResponse in the account namespace and must hold
            // tokenInfo, userInfo and termsInfo, with conditions, expires and ttl under tokenInfo,
            // because these are dereferenced directly. Only the leaf fields read through
            // SafeElementParseString may be absent.
            XElement session = xDocument.Element(_ns + "tokenCreationResponse");
            XElement tokenInfo = session.Element(_ns + "tokenInfo");
            XElement userInfo = session.Element(_ns + "userInfo");
            XElement termsInfo = session.Element(_ns + "termsInfo");
            
           
            DateTime tokenExpiry = DateTime.Now;
            int ttl = 0;
            // The expiry is parsed with the invariant culture. If parsing fails, TryParse sets
            // tokenExpiry to DateTime.MinValue, replacing the DateTime.Now it started with.
            DateTime.TryParse(tokenInfo.Element(_ns + "conditions").Element(_ns + "expires").Value, 
                               CultureInfo.InvariantCulture, 
                               DateTimeStyles.None, 
                               out tokenExpiry);

            // A non-numeric ttl leaves ttl at 0.
            int.TryParse(tokenInfo.Element(_ns + "conditions").Element(_ns + "ttl").Value, out ttl);

            bool termsAccepted;
            // A missing flag element gives null, and bool.TryParse of null yields false. It
            // accepts "true" or "True" but not "1".
            bool.TryParse(SafeElementParseString(termsInfo.Element(_ns + "hasAcceptedTos")),
                            out termsAccepted);

            bool termsAcceptedPNS;
            bool.TryParse(SafeElementParseString(termsInfo.Element(_ns + "hasAcceptedServiceSpecificTos")),
                            out termsAcceptedPNS);

            bool privacyPolicyAccepted;
            bool.TryParse(SafeElementParseString(termsInfo.Element(_ns + "hasAcceptedPrivacyPolicy")),
                            out privacyPolicyAccepted);

            // TokenExpiry goes through ToLocalTime, which treats a value of unspecified kind as
            // UTC and leaves a value already parsed as local unchanged.
            Account account = new Account
            {
                Token = SafeElementParseString(tokenInfo.Element(_ns + "token")),
                TokenSecret = SafeElementParseString(tokenInfo.Element(_ns + "tokenSecret")),
                AccountId = SafeElementParseString(userInfo.Element(_ns + "accountId")),
                UserName = SafeElementParseString(userInfo.Element(_ns + "username")),
                MobilePhoneNumber = SafeElementParseString(userInfo.Element(_ns + "mobile")),
                EmailAddress = SafeElementParseString(userInfo.Element(_ns + "email")),
                MobileVerified = SafeElementParseString(userInfo.Element(_ns + "mobileVerified")),
                EmailVerified = SafeElementParseString(userInfo.Element(_ns + "emailVerified")),
                TokenExpiry =  tokenExpiry.ToLocalTime(),
                TimeToLive = ttl
            };

            account.HasAcceptedTos = termsAccepted;
            account.HasAcceptedServiceSpecificTos = termsAcceptedPNS;
            account.HasAcceptedPrivacyPolicy = privacyPolicyAccepted;

            return account;
        }

        #endregion

        #region private methods
        
        string SafeElementParseString(XElement element)
        {
            return element != null ? element.Value : null;
        }
      
        #endregion
    }
}
