/*
 * Turns the consent-query-variant response XML into a SingleMarketingConsentData holding a
 * ConsentType. Null or empty input throws ArgumentNullException, and malformed XML throws
 * ArgumentException. When the root or the consentQueryVariant element is missing, the result is
 * null.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Protocol
{
    class ConsentQueryVariantResponseParser : ResponseParser
    {
        protected readonly XNamespace _ns = "http://account-service.example/schemas/rest/v1_0";
        internal override object Parse(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                throw new ArgumentNullException("Registration Response Xml cannot be empty;");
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

            SingleMarketingConsentData mMarketingData = null;
            // Element on the document matches only the root element, and only in the _ns
            // namespace; a root without that namespace gives null.
            XElement consentQueryVariantResponse = XmlResponse.Element(_ns + "consentQueryVariantResponse");
            if (consentQueryVariantResponse != null)
            {
                XElement consentQueryVariant = consentQueryVariantResponse.Element(_ns + "consentQueryVariant");
                if (consentQueryVariant != null)
                {
                    mMarketingData = new SingleMarketingConsentData();
                    // Matching is exact and case-sensitive. "implicit" maps to IMPLICIT, but
                    // "Implicit" or any unlisted value leaves ConsentQueryVariant at its default
                    // while the object is still returned.
                    switch (consentQueryVariant.Value)
                    {
                        case "implicit":
                            mMarketingData.ConsentQueryVariant = ConsentType.IMPLICIT;
                            break;
                        case "pre-ticked":
                            mMarketingData.ConsentQueryVariant = ConsentType.PRETICKED;
                            break;
                        case "un-ticked":
                            mMarketingData.ConsentQueryVariant = ConsentType.UNTICKED;
                            break;
                        case "un-tickedWithCopyText":
                            mMarketingData.ConsentQueryVariant = ConsentType.UNTICKEDWITHCOPYTEXT;
                            break;
                    }
                }
            }
            // Callers receive null, an object with a mapped type, or an object with the default
            // type.
            return mMarketingData;
        }
    }
}
