/*
 * Reads a profileQueryResponse and copies the profile fields straight into the session's shared
 * Account, returning true instead of a data object. Callers therefore read the result from
 * NoaEngine.Instance.Session.Account after parsing. The session and its Account must already exist
 * before this runs.
 */
namespace Nokia.Dormevo.Sdk.Protocol
{
    using System;
    using System.Xml.Linq;
    using Nokia.Dormevo.Sdk.Core;
    using Nokia.Dormevo.Sdk.Utilities;
    using Nokia.Noa.Sdk.Protocol;
    using Nokia.Noa.Sdk.Core;
    using Nokia.Noa.Sdk.Utilities;

    /// <summary>
    /// Parses full account information retrieval responses.
    /// </summary>
    internal class FullAccountInfoRetrievalResponseParser : ResponseParser
    {
        /// <summary>
        /// Defines namespace
        /// </summary>
        protected readonly XNamespace Namespace = "http://account.nokia.com/schemas/rest/v1_0";

        /// <summary>
        /// Parses the specified xml.
        /// </summary>
        /// <param name="xml">XML to be parsed.</param>
        /// <returns>Parsed response, as <see cref="Boolean"/>.</returns>
        internal override object Parse(string xml)
        {
            XDocument document = null;

            // There is no separate empty check. A null or empty string fails inside
            // XDocument.Parse and, like any malformed markup, is rethrown as ArgumentException.
            try
            {
                document = XDocument.Parse(xml);
            }
            catch
            {
                throw new ArgumentException("Invalid Xml Input.", "xml");
            }

            // The root must be present; the next line calls Element on it without a null check.
            XElement profileQueryResponse = document.Element(this.Namespace + "profileQueryResponse");
            XElement profileElement = profileQueryResponse.Element(this.Namespace + "profile");
            // Without a profile element the session is left untouched, and the method still
            // reports true.
            if (profileElement != null)
            {
                // Each field is overwritten unconditionally, so a child element missing from the
                // reply clears the stored value to an empty string.
                NoaEngine.Instance.Session.Account.UserName = this.SafeElementParseString(
                    profileElement.Element(this.Namespace + "username"));

                NoaEngine.Instance.Session.Account.MobilePhoneNumber = this.SafeElementParseString(
                    profileElement.Element(this.Namespace + "mobile"));

                // The email is stored in punycode-decoded form.
                NoaEngine.Instance.Session.Account.EmailAddress = Punycode.ConvertPunycode(this.SafeElementParseString(
                    profileElement.Element(this.Namespace + "email")), PunyCodeConverter.Decode);

                NoaEngine.Instance.Session.Account.MobileVerified = this.SafeElementParseString(
                    profileElement.Element(this.Namespace + "mobileVerified"));

                NoaEngine.Instance.Session.Account.EmailVerified = this.SafeElementParseString(
                    profileElement.Element(this.Namespace + "emailVerified"));

                NoaEngine.Instance.Session.Account.FirstName = this.SafeElementParseString(
                    profileElement.Element(this.Namespace + "firstName"));

                NoaEngine.Instance.Session.Account.LastName = this.SafeElementParseString(
                    profileElement.Element(this.Namespace + "lastName"));

                NoaEngine.Instance.Session.Account.Country = this.SafeElementParseString(
                    profileElement.Element(this.Namespace + "country"));

                NoaEngine.Instance.Session.Account.Language = this.SafeElementParseString(
                    profileElement.Element(this.Namespace + "language"));
            }

            // true is the only value returned; failures surface as exceptions instead.
            return true;
        }

        /// <summary>
        /// Parses xml element to a string
        /// </summary>
        /// <param name="element">The xml element.</param>
        /// <returns>The string value use element contain.</returns>
        private string SafeElementParseString(XElement element)
        {
            if (element != null)
            {
                return element.Value;
            }

            return string.Empty;
        }
    }
}
