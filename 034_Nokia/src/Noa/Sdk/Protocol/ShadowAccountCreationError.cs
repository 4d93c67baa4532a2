/*
 * Reads a shadow account creation error response and reduces it to one ErrorData that names the
 * error kind and carries the error element's text. The first matching error element wins, checked
 * in a fixed order: accountAlreadyExistsError, emailAddressReservedError, attributeMissing,
 * attributeSyntaxError, then ageVerificationNeeded. If the error element holds none of these, the
 * result is "errorUnknown" with empty strings. If the response root or the error wrapper is
 * missing, the result is null.
 */
using System;
using System.Xml.Linq;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;

namespace Nokia.Noa.Sdk.Protocol
{
    internal class ShadowAccountCreationError : ResponseParser
    {
        protected readonly XNamespace Namespace = "http://account.vendor.example/schemas/rest/v1_0";

        internal override object Parse(String xml)
        {
            // Empty input and unparsable XML throw instead of returning null, so callers can tell
            // malformed data apart from a response that has no error element.
            if (string.IsNullOrEmpty(xml))
            {
                throw new ArgumentNullException("Error Xml cannot be empty");
            }
            ErrorData errorData = null;
            XDocument doc = null;
            try
            {
                doc = XDocument.Parse(xml);
            }
            catch
            {
                throw new ArgumentException("Invalid Xml Input.", "xml");
            }

            XElement shadowAccountCreationResElement = null;
            shadowAccountCreationResElement = doc.Element(Namespace + "shadowAccountCreationResponse");
            // Without a shadowAccountCreationResponse root, or without its
            // shadowAccountCreationError child, errorData stays null and null is returned.
            if (shadowAccountCreationResElement != null)
            {
                XElement shadowAccountCreationErrEl = null;
                shadowAccountCreationErrEl = shadowAccountCreationResElement.Element(Namespace + "shadowAccountCreationError");
                if (shadowAccountCreationErrEl != null)
                {

                    // The nesting sets the priority: if both accountAlreadyExistsError and
                    // attributeMissing are present, only accountAlreadyExistsError is reported.
                    XElement accountErrEle = shadowAccountCreationErrEl.Element(Namespace + "accountAlreadyExistsError");
                    if (accountErrEle == null)
                    {
                        XElement emailAdResErrEle = shadowAccountCreationErrEl.Element(Namespace + "emailAddressReservedError");
                        if (emailAdResErrEle == null)
                        {
                            XElement attrMissEle = shadowAccountCreationErrEl.Element(Namespace + "attributeMissing");
                            if (attrMissEle == null)
                            {
                                XElement attrSynErrEle = shadowAccountCreationErrEl.Element(Namespace + "attributeSyntaxError");
                                if (attrSynErrEle == null)
                                {
                                    XElement ageVerElement = shadowAccountCreationErrEl.Element(Namespace + "ageVerificationNeeded");
                                    if(ageVerElement==null)
                                    {
                                        // The unknown case uses empty strings for both detail
                                        // fields, while each matched case passes the element's
                                        // text as the second value and an empty third value.
                                        errorData = new ErrorData("errorUnknown",string.Empty,string.Empty);
                                    }
                                    else
                                    {
                                        errorData = new ErrorData("ageVerificationNeeded", SafeElementParseString(ageVerElement), string.Empty);
                                    }
                                    
                                }
                                else
                                {
                                    errorData = new ErrorData("attributeSyntaxError", SafeElementParseString(attrSynErrEle), string.Empty);
                                }
                            }
                            else
                            {
                                errorData = new ErrorData("attributeMissing",SafeElementParseString(attrMissEle), string.Empty);
                            }
                        }
                        else
                        {
                            errorData = new ErrorData("emailAddressReservedError", SafeElementParseString(emailAdResErrEle), string.Empty);
                        }

                    }
                    else
                    {
                        // SafeElementParseString returns element.Value, which joins all text
                        // inside the element, including that of nested children.
                        errorData = new ErrorData("accountAlreadyExistsError", SafeElementParseString(accountErrEle),string.Empty);
                    }

                }
            }
            return errorData;
        }

        /// <summary>
        /// Returns null for a missing element; in this class it is only called with elements
        /// already checked for null.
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
