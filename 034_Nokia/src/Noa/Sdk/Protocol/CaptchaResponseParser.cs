/*
 * Turns the server's captcha XML into a CaptchaData object that holds the id, the image type and
 * the decoded image bytes. Parse rejects null, empty or malformed input with argument exceptions.
 * It then looks for the namespaced root and its three children. If the root or any child is
 * missing, it returns null rather than throwing, so callers must check for null.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Data;

namespace Nokia.Noa.Sdk.Protocol
{
    /// <summary>
    /// Parses the Captcha Response from the server
    /// Response defined in the server is present below
    /// <captchaCreationResponse>
    ///  <captchaId>8</captchaId>
    ///  <imageType>GIF</imageType>
    ///  <imageData>base64 encoded image</imageData>
    /// </captchaCreationResponse>
    /// </summary>
    internal class CaptchaResponseParser : ResponseParser
    {
        /// <summary>
        /// Every element lookup is qualified with this namespace, so elements with no namespace or
        /// a different one are not found.
        /// </summary>
        protected readonly XNamespace _ns = "http://account.example/schemas/rest/v1_0";

        /// <summary>
        /// Parses the response xml provided by the server
        /// </summary>
        /// <param name="xml"></param>
        /// <returns>Captcha object if successful, exception if not</returns>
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
                // Any parse failure is reported as an ArgumentException, and the XML parser's own
                // exception is not passed on as the inner exception.
                throw new ArgumentException("Invalid Xml Input.", "xml");
            }
            CaptchaData result = null;
            XElement captchaElement = xmlDoc.Element(_ns + "captchaCreationResponse");
            if (captchaElement != null)
            {
                XElement captchaIdElement = captchaElement.Element(_ns + "captchaId");
                XElement imageTypeElement = captchaElement.Element(_ns + "imageType");
                XElement imageDataElement = captchaElement.Element(_ns + "imageData");
                // A result is created only when all three children are present; a response with
                // any one of them absent gives null.
                if (captchaIdElement != null && imageTypeElement != null && imageDataElement != null)
                {
                    result = new CaptchaData()
                                    {
                                        ImageType = SafeElementParseString(imageTypeElement),
                                        CaptchaId = SafeElementParseString(captchaIdElement)
                                    };
                    string imageData = SafeElementParseString(imageDataElement);
                    // Convert.FromBase64String throws FormatException on text that is not valid
                    // base64, and Parse does not catch it.
                    result.ImageData = Convert.FromBase64String(imageData);
                }
            }
            return result;
        }

        private string SafeElementParseString(XElement element)
        {
            return element == null ? null : element.Value;
        }
    }
}
