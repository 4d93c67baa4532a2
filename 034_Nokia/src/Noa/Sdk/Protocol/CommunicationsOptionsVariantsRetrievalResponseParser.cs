/*
 * Reads the reply to a consent-variant query and maps the text of "consentQueryVariant" to a
 * ConsentType held in a SingleMarketingConsentData. If the reply has no matching elements it
 * returns null, and empty or malformed input makes it throw.
 */
using System;
using System.Xml.Linq;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Protocol
{
    internal class CommunicationsOptionsVariantsRetrievalResponseParser : ResponseParser
    {
        protected readonly XNamespace NamespaceUrl = (XNamespace)"http://account.nokia.com/schemas/rest/v1_0";

        internal override object Parse(string xml)
        {
            // A null or empty reply is rejected before any XML parsing is attempted.
            if (string.IsNullOrEmpty(xml))
            {
                throw new ArgumentNullException("Registration Response Xml cannot be empty;");
            }
            XDocument doc = null;
            try
            {
                doc = XDocument.Parse(xml);
            }
            catch
            {
                throw new ArgumentException("Invalid Xml Input.", "xml");
            }

            // Stays null when the response element or the variant element is missing, so callers
            // must handle a null result.
            SingleMarketingConsentData resSource = null;
            var responseElement = doc.Element(NamespaceUrl + "consentQueryVariantResponse");

            if (responseElement != null)
            {

                var variantElement = responseElement.Element(NamespaceUrl + "consentQueryVariant");

                if (variantElement != null)
                {
                    resSource = new SingleMarketingConsentData();
                    var consentType = variantElement.Value;
                    // The comparisons are exact and case-sensitive. Any text not in this list
                    // still yields an object, but ConsentQueryVariant is left at whatever value
                    // the object starts with.
                    if (consentType == "implicit")
                    {
                        resSource.ConsentQueryVariant = ConsentType.Implicit;
                    }
                    else if (consentType == "pre-ticked")
                    {
                        resSource.ConsentQueryVariant = ConsentType.Preticked;
                    }
                    else if (consentType == "un-ticked")
                    {
                        resSource.ConsentQueryVariant = ConsentType.Unticked;
                    }
                    else if (consentType == "un-tickedWithCopyText")
                    {
                        resSource.ConsentQueryVariant = ConsentType.Untickedwithcopytext;
                    }
                   
                }
            }
            return resSource;
        }
    }
}
