/*
 * Turns a registration error response into an ErrorData holding an error code name and the text of
 * the matching element. Either registrationResponse or phoneActivationRegistrationResponse is
 * accepted as the root, and either registrationError or phoneActivationRegistrationError as its
 * error child. The nested checks run in a fixed order (captchaError, serviceTagError,
 * usernameReserved, attributeMissing, attributeSyntaxError), and the first element present decides
 * the result. Null or empty input throws ArgumentNullException and malformed XML throws
 * ArgumentException. A document lacking both roots or both error children returns null.
 */
using System;
using Nokia.Noa.Sdk.Data;
using System.Xml;
using System.Xml.Linq;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Protocol
{
  class RegistrationErrorParser : ResponseParser
  {
    protected readonly XNamespace _ns = "http://account-service.example/schemas/rest/v1_0";
    internal override object Parse(string xml)
    {
		if (string.IsNullOrEmpty(xml))
        {
            throw new ArgumentNullException("Error Xml cannot be empty");
        }

        ErrorData errorData = null;

        XDocument xmlResponse = null;
        try
        {
			xmlResponse = XDocument.Parse(xml);
        }
        catch
        {
            throw new ArgumentException("Invalid Xml Input.", "xml");
        }

        XElement registrationResponseElement = null;
        registrationResponseElement = xmlResponse.Element(_ns + "registrationResponse");
		// The phone-activation root is tried only when the plain registration root is absent.
		if(registrationResponseElement == null)
        {
            registrationResponseElement = xmlResponse.Element(_ns + "phoneActivationRegistrationResponse");
        }
        if(registrationResponseElement != null)
        {
            XElement registrationError = null;
            registrationError = registrationResponseElement.Element(_ns + "registrationError");
            // The error child uses the same fallback as the root: the phone-activation name is
            // tried second.
            if (registrationError == null)
            {
                registrationError = registrationResponseElement.Element(_ns + "phoneActivationRegistrationError");
            }
            if (registrationError != null)
            {
                // Only one error is reported. For example, a response with both captchaError and
                // usernameReserved yields "captchaError" and that element's text.
                XElement captchaError = registrationError.Element(_ns + "captchaError");

                if (captchaError == null)
                {
                    XElement serviceTagError = registrationError.Element(_ns + "serviceTagError");
                    if (serviceTagError == null)
                    {
                        XElement usernameReserved = registrationError.Element(_ns + "usernameReserved");
                        if (usernameReserved == null)
                        {
                            XElement attributeMissing = registrationError.Element(_ns + "attributeMissing");
                            if (attributeMissing == null)
                            {
                                XElement attributeSyntaxError = registrationError.Element(_ns + "attributeSyntaxError");
                                if (attributeSyntaxError != null)
                                {
                                    errorData = new ErrorData("attributeSyntaxError", SafeElementParseString(attributeSyntaxError), string.Empty);
                                }
                                else
                                {
                                    // An error element with none of the five known children still
                                    // yields an ErrorData, coded "errorUnknown" with empty message
                                    // fields.
                                    errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
                                }
                            }
                            else
                            {
                                errorData = new ErrorData("attributeMissing", SafeElementParseString(attributeMissing), string.Empty);
                            }
                        }
                        else
                        {
                            errorData = new ErrorData("usernameReserved", SafeElementParseString(usernameReserved), string.Empty);
                        }
                    }
                    else
                    {
                        errorData = new ErrorData("serviceTagError", SafeElementParseString(serviceTagError), string.Empty);
                    }
                }
                else
                {
                    errorData = new ErrorData("captchaError", SafeElementParseString(captchaError), string.Empty);
                }
            }
        }
		return errorData;
    }

    /// <summary>
    /// Returns the element's Value, which is the concatenated text of all its descendants, or null
    /// for a missing element. Every call here passes an element already found, so it always returns
    /// text.
    /// </summary>
    private string SafeElementParseString(XElement element)
    {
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
