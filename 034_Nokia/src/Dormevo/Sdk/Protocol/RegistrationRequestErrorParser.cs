/*
 * Maps the XML body of a failed registration reply to a single ErrorData, whose first argument is
 * an error code and second the element's text. The known error elements are tested in a fixed
 * priority order, and the first one present wins. Anything else becomes errorUnknown with empty
 * text, including a missing root or a missing registrationError. The third ErrorData argument is
 * always empty.
 */
namespace Nokia.Dormevo.Sdk.Protocol
{
    using System;
    using System.Xml.Linq;

    using Nokia.Dormevo.Sdk.Data;
    using Nokia.Noa.Sdk.Protocol;
    using Nokia.Noa.Sdk.Data;

    /// <summary>
    /// Parses registration responses.
    /// </summary>
    internal class RegistrationRequestErrorParser : ResponseParser
    {
        /// <summary>
        /// Defines namespace
        /// </summary>
        protected readonly XNamespace Namespace = "http://account.nokia.com/schemas/rest/v1_0";

        /// <summary>
        /// Parses the specified xml.
        /// </summary>
        /// <param name="xml">Xml to be parsed.</param>
        /// <returns>Parsed response, as <see cref="ErrorData"/>.</returns>
        internal override object Parse(string xml)
        {
            // Null or empty input throws ArgumentNullException before any parsing.
            if (string.IsNullOrEmpty(xml))
            {
                throw new ArgumentNullException("Error Xml cannot be empty");
            }

            ErrorData serviceError = null;
            XDocument document = null;

            // Malformed XML of any kind is rethrown as ArgumentException naming xml.
            try
            {
                document = XDocument.Parse(xml);
            }
            catch
            {
                throw new ArgumentException("Invalid Xml Input.", "xml");
            }

            XElement registrationResponse = null;
            registrationResponse = document.Element(this.Namespace + "registrationResponse");
            // A well-formed document with a different root does not throw; it yields errorUnknown.
            if (registrationResponse != null)
            {
                XElement serviceErrorElement = null;
                serviceErrorElement = registrationResponse.Element(this.Namespace + "registrationError");

                if (serviceErrorElement != null)
                {
                    // The priority order is captchaError, serviceTagError, usernameReserved,
                    // attributeMissing, attributeSyntaxError. For example, a registrationError
                    // holding both usernameReserved and attributeMissing is reported as
                    // usernameReserved with that element's text, and the attributeMissing detail
                    // is dropped.
                    XElement captchaErrorElement = serviceErrorElement.Element(this.Namespace + "captchaError");
                    if (captchaErrorElement == null)
                    {
                        XElement serviceTagErrorElement = serviceErrorElement.Element(this.Namespace + "serviceTagError");
                        if (serviceTagErrorElement == null)
                        {
                            XElement userNameErrorElement = serviceErrorElement.Element(this.Namespace + "usernameReserved");
                            if (userNameErrorElement == null)
                            {
                                XElement attributeMissingErrorElement = serviceErrorElement.Element(this.Namespace + "attributeMissing");
                                if (attributeMissingErrorElement == null)
                                {
                                    XElement attributeSyntaxErrorElement = serviceErrorElement.Element(this.Namespace + "attributeSyntaxError");
                                    if (attributeSyntaxErrorElement != null)
                                    {
                                        serviceError = new ErrorData("attributeSyntaxError", this.SafeElementParseString(attributeSyntaxErrorElement), string.Empty);
                                    }
                                    else
                                    {
                                        // Covers a registrationError that holds none of the five
                                        // known children.
                                        serviceError = new ErrorData("errorUnknown", string.Empty, string.Empty);
                                    }
                                }
                                else
                                {
                                    serviceError = new ErrorData("attributeMissing", this.SafeElementParseString(attributeMissingErrorElement), string.Empty);
                                }
                            }
                            else
                            {
                                serviceError = new ErrorData("usernameReserved", this.SafeElementParseString(userNameErrorElement), string.Empty);
                            }
                        }
                        else
                        {
                            serviceError = new ErrorData("serviceTagError", this.SafeElementParseString(serviceTagErrorElement), string.Empty);
                        }
                    }
                    else
                    {
                        serviceError = new ErrorData("captchaError", this.SafeElementParseString(captchaErrorElement), string.Empty);
                    }
                }
                else
                {
                    // Covers a root that exists but has no registrationError child.
                    serviceError = new ErrorData("errorUnknown", string.Empty, string.Empty);
                }
            }
            else
            {
                serviceError = new ErrorData("errorUnknown", string.Empty, string.Empty);
            }

            return serviceError;
        }

        /// <summary>
        /// Parses xml element to a string
        /// </summary>
        /// <param name="element">The xml element.</param>
        /// <returns>The string value use element contain.</returns>
        private string SafeElementParseString(XElement element)
        {
            // Returns null for a missing element. Every caller in this class passes an element
            // already checked to be non-null, so the text argument is always the element's text.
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
