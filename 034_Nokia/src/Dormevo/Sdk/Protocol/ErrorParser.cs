/*
 * Turns an error response body into an ErrorData object. Parse rejects empty input and malformed
 * XML with argument exceptions. It then looks for a root error element in the account schema
 * namespace and copies its errorCode, errorText and nested extensions/detailedErrorCode children
 * through SafeElementParseString, which maps an absent element to null.
 */
using System;
using System.Xml;

using System.Xml.Linq;

using Nokia.Dormevo.Sdk.Data;
using Nokia.Dormevo.Sdk.Utilities;
using Nokia.Dormevo.Sdk.Interface;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Data;

namespace Nokia.Dormevo.Sdk.Protocol
{
    internal class ErrorParser : ResponseParser
    {

        /// <summary>
        /// Every element name below is qualified with this namespace, so elements without it are
        /// not matched.
        /// </summary>
        protected readonly XNamespace _ns = "http://account.nokia.com/schemas/rest/v1_0";

        internal override object Parse(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                throw new ArgumentNullException("Error Xml cannot be empty");
            }

            ErrorData error = null;

            XDocument xDocument = null;

            try
            {
                xDocument = XDocument.Parse(xml);
            }
            catch
            {
                throw new ArgumentException("Invalid Xml Input.", "xml");
            }

            // When the root is not error in this namespace, errordata is null and Parse returns
            // null instead of throwing.
            var errordata = xDocument.Element(_ns + "error");
            
            if (errordata != null)
            {
                XElement errorCode = errordata.Element(_ns + "errorCode");
                XElement errorMsg = errordata.Element(_ns + "errorText");
                XElement extensions = errordata.Element(_ns + "extensions");

                error = new ErrorData
                {
                    ErrorCode = SafeElementParseString(errorCode),
                    ErrorText = SafeElementParseString(errorMsg)                  
                };

                // DetailedErrorCode stays unset unless the extensions element exists.
                if (extensions != null)
                {
                    XElement detailedErrorCode = extensions.Element(_ns + "detailedErrorCode");
                    error.DetailedErrorCode = SafeElementParseString(detailedErrorCode);
                }
            }
            return error;
        }

        string SafeElementParseString(XElement element)
        {
            return element != null ? element.Value : null;
        }
    }
}
