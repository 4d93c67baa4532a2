/*
 * Turns the server's registration XML into an Account that holds the token, token secret, expiry,
 * time to live and user details. Parse rejects null, empty or malformed input with argument
 * exceptions. It reads the token conditions first and builds the Account only when both tokenInfo
 * and userInfo exist. A different root element gives null. All three acceptance flags on the
 * result are set to true by this parser rather than read from the response.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Globalization;
using Nokia.Noa.Sdk.Interface;

namespace Nokia.Noa.Sdk.Protocol
{
    /// <summary>
    /// Parses the PhoneActivationRegistration Response from the server
    /// Response defined in the server is present below
    /// <phoneActivationRegistrationResponse>
    ///  <tokenInfo>
    ///   <token>token</token>
    ///   <tokenSecret>token secret</tokenSecret>
    ///   <conditions>
    ///    <ttl>3600</ttl>
    ///    <expires>2012-01-13T21:46:11.210Z</expires>
    ///   </conditions>
    ///  </tokenInfo>
    ///  <userInfo>
    ///   <accountId/>
    ///   <username/>
    ///   <mobile/>
    ///   <email/>
    ///   <mobileVerified>false</mobileVerified>
    ///   <emailVerified>false</emailVerified>
    ///  </userInfo>
    /// </phoneActivationRegistrationResponse>
    /// </summary>
    internal class PhoneActivationRegistrationResponseParser : ResponseParser
    {
        /// <summary>
        /// Every element name is looked up in this namespace.
        /// </summary>
        protected readonly XNamespace _ns = "http://account.example/schemas/rest/v1_0";

        /// <summary>
        /// Parses the response xml provided by the server
        /// </summary>
        /// <param name="xml"></param>
        /// <returns>Account object if successful, exception if not</returns>
        internal override object Parse(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                throw new ArgumentNullException("Registration Response Xml cannot be empty;", "xml");
            }

            XDocument xmlDoc = null;
            try
            {
                xmlDoc = XDocument.Parse(xml);
            }
            catch
            {
                throw new ArgumentException("Invalid Xml Input.", "xml");
            }
            Account result = null;
            XElement phoneActivationElement = xmlDoc.Element(_ns + "phoneActivationRegistrationResponse");
            if (phoneActivationElement != null)
            {
                XElement tokenInfoElement = phoneActivationElement.Element(_ns + "tokenInfo");
                XElement userInfoElement = phoneActivationElement.Element(_ns + "userInfo");
                // Stays at the current local time if the expires element cannot be reached,
                // because the resulting exception inside the try is swallowed by the empty catch.
                DateTime expiry = DateTime.Now;
                string expiresText;
                try
                {
                    expiresText = tokenInfoElement.Element(_ns + "conditions").Element(_ns + "expires").Value;
                    // The return value is ignored. When the text does not parse, TryParse sets
                    // expiry to DateTime.MinValue instead of leaving it at the current time. A
                    // trailing Z marks UTC, so a parsed value is converted to local time with Kind
                    // Local.
                    DateTime.TryParse(expiresText, CultureInfo.InvariantCulture, DateTimeStyles.None, out expiry);
                }
                catch
                {
                }
                // Non-numeric ttl text leaves 0, and the text 3600 gives 3600.
                int ttl = 0;
                int.TryParse(tokenInfoElement.Element(_ns + "conditions").Element(_ns + "ttl").Value, out ttl);
                if (tokenInfoElement != null && userInfoElement != null)
                {
                    // Values are copied as raw text. mobileVerified and emailVerified stay strings
                    // such as false rather than becoming bool values, and missing child elements
                    // become null.
                    result = new Account()
                    {
                        Token = SafeElementParseString(tokenInfoElement.Element(_ns + "token")),
                        TokenSecret = SafeElementParseString(tokenInfoElement.Element(_ns + "tokenSecret")),
                        AccountId = SafeElementParseString(userInfoElement.Element(_ns + "accountId")),
                        UserName = SafeElementParseString(userInfoElement.Element(_ns + "username")),
                        MobilePhoneNumber = SafeElementParseString(userInfoElement.Element(_ns + "mobile")),
                        EmailAddress = SafeElementParseString(userInfoElement.Element(_ns + "email")),
                        MobileVerified = SafeElementParseString(userInfoElement.Element(_ns + "mobileVerified")),
                        EmailVerified = SafeElementParseString(userInfoElement.Element(_ns + "emailVerified")),
                        TokenExpiry = expiry.ToLocalTime(),
                        HasAcceptedTos = true,
                        HasAcceptedServiceSpecificTos = true,
                        HasAcceptedPrivacyPolicy = true,
						TimeToLive = ttl
                    };
                }
            }
            return result;
        }


        /// <summary>
        /// Returns null for a missing element, so absent fields map to null properties instead of
        /// throwing.
        /// </summary>
        private string SafeElementParseString(XElement element)
        {
            return element == null ? null : element.Value;
        }
    }
}
