/*
 * Turns a captchaCreationResponse document into CaptchaData: an id, an image type and the image
 * bytes decoded from Base64. Empty input and malformed XML throw. A different root, or any of the
 * three child elements missing, returns null. Image data that is not valid Base64 makes the parse
 * throw.
 */
namespace Nokia.Dormevo.Sdk.Protocol
{
    using System;
    using System.Xml;
    using System.Xml.Linq;
    using Nokia.Dormevo.Sdk.Data;
    using Nokia.Noa.Sdk.Protocol;
    using CaptchaData = Nokia.Noa.Sdk.Data.CaptchaData;

    internal class CaptchaCreationResponseParser : ResponseParser
    {
        protected readonly XNamespace NameSpaceUrl = "http://account.example/schemas/rest/v1_0";

        internal override object Parse(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                throw new ArgumentNullException("Registration Response Xml cannot be empty;", "xml");
            }

            XDocument document = null;
            try
            {
                document = XDocument.Parse(xml);
            }
            catch
            {
                throw new ArgumentException("Invalid Xml Input.", "xml");
            }

            var captchaCreationResponse = document.Element(NameSpaceUrl + "captchaCreationResponse");
            CaptchaData capthchaResponse = null;
            if (captchaCreationResponse != null)
            {
                var captchaIdElement = captchaCreationResponse.Element(NameSpaceUrl + "captchaId");
                var imageTypeElement = captchaCreationResponse.Element(NameSpaceUrl + "imageType");
                var imageDataElement = captchaCreationResponse.Element(NameSpaceUrl + "imageData");

                // All three elements are required. If only one is absent, no partial object is
                // returned.
                if (captchaIdElement != null && imageTypeElement != null && imageDataElement != null)
                {
                    capthchaResponse = new CaptchaData 
                    {
                        ImageType = SafeElementParseString(imageTypeElement),
                        CaptchaId = SafeElementParseString(captchaIdElement)
                    };

                    string imageDataElementValue = SafeElementParseString(imageDataElement);
                    // Convert.FromBase64String throws FormatException on invalid text. An empty
                    // imageData element gives an empty byte array.
                    capthchaResponse.ImageData = Convert.FromBase64String(imageDataElementValue);
                }
            }

            return capthchaResponse;
        }

        /// <summary>
        /// Returns the element's text, or null when the element is absent. The caller has already
        /// checked all three elements, so null is not reached there.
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
