/*
 * Turns a successful registration response into a new Account. The account holds the token, token
 * secret, account id, username, mobile, email and their verified flags, the token expiry and the
 * time-to-live. Either registrationResponse or phoneActivationRegistrationResponse is accepted as
 * the root; null or empty input throws ArgumentNullException and malformed XML throws
 * ArgumentException. The result is null unless the root has both tokenInfo and userInfo, and the
 * three acceptance flags are always set to true on the returned account.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Core;
using System.Globalization;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Protocol
{
    class RegistrationResponseParser : ResponseParser
    {
        protected readonly XNamespace _ns = "http://account-service.example/schemas/rest/v1_0";
        internal override object Parse(string xml)
        {
			if (string.IsNullOrEmpty(xml))
            {
                throw new ArgumentNullException("Registration Response Xml cannot be empty;","xml");
            }

            XDocument XmlResponse = null;
            try
            {
                XmlResponse = XDocument.Parse(xml);
            }
            catch
            {
                throw new ArgumentException("Invalid Xml Input.", "xml");
            }

            Account currentAccountInfo = null;
            XElement registrationResponseElement = null;
            registrationResponseElement = XmlResponse.Element(_ns + "registrationResponse");
            if(registrationResponseElement == null)
            {
                registrationResponseElement = XmlResponse.Element(_ns + "phoneActivationRegistrationResponse");
            }
            if(registrationResponseElement != null)
            {
                XElement tokenInfoElement = registrationResponseElement.Element(_ns + "tokenInfo");
                XElement userInfoElement = registrationResponseElement.Element(_ns + "userInfo");
                // A missing tokenInfo, conditions or expires element throws inside the try, and
                // the catch leaves DateTime.Now in place. An unparsable expires value instead
                // makes TryParse set DateTime.MinValue.
                DateTime expiryDate = DateTime.Now;
                try
                {
                    string expiryDateString = tokenInfoElement.Element(_ns + "conditions").Element(_ns + "expires").Value;
                    DateTime.TryParse(expiryDateString, CultureInfo.InvariantCulture, DateTimeStyles.None, out expiryDate);
                }
                catch{ }

                // The ttl follows the same pattern: it is 0 when the element is missing or its
                // text is not an integer, so "3600" gives 3600 and "1h" gives 0.
                int ttl = 0;
                try
                {
                    int.TryParse(tokenInfoElement.Element(_ns + "conditions").Element(_ns + "ttl").Value, out ttl);
                }
                catch{ }
                
                // Expiry and ttl parsing run before this check. With tokenInfo missing, they fall
                // back to their defaults and the method then returns null.
                if(tokenInfoElement != null && userInfoElement != null)
                {
	                // Each field read through SafeElementParseString stays null when its element
	                // is absent. MobileVerified and EmailVerified are kept as raw text.
	                currentAccountInfo  = new Account()
	                {
	                    Token = SafeElementParseString(tokenInfoElement.Element(_ns + "token")),
	                    TokenSecret = SafeElementParseString(tokenInfoElement.Element(_ns + "tokenSecret")),
	                    AccountId =	SafeElementParseString(userInfoElement.Element(_ns + "accountId")),
	                    UserName = SafeElementParseString(userInfoElement.Element(_ns + "username")),
	                    MobilePhoneNumber = SafeElementParseString(userInfoElement.Element(_ns + "mobile")),
	                    EmailAddress = SafeElementParseString(userInfoElement.Element(_ns + "email")),
	                    MobileVerified = SafeElementParseString(userInfoElement.Element(_ns + "mobileVerified")),
	                    EmailVerified = SafeElementParseString(userInfoElement.Element(_ns + "emailVerified")),
	                    TokenExpiry = expiryDate.ToLocalTime(),
	                    TimeToLive = ttl,
	                    HasAcceptedTos = true,
	                    HasAcceptedServiceSpecificTos = true,
	                    HasAcceptedPrivacyPolicy = true
	                };
                }
            }

            return currentAccountInfo;
        }

        //Seen some tokeninfo records without the auhorization expiry timestamp so this function will safely look for the node.
        private string SafeElementParseString(XElement element)
        {
            // Returns null for a missing element; otherwise returns the element's full text.
            if(element != null)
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
