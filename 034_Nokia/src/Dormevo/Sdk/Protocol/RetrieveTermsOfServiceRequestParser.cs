/*
 * Reads the terms-of-service lookup response into a NokiaUrls object. Parse throws on empty or
 * malformed input and returns null when the root is not serviceQueryResponse in the account schema
 * namespace. Otherwise it fills the terms URL and, when an extensions element is present, the
 * privacy policy URL.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using Nokia.Dormevo.Sdk.Utilities;
using Nokia.Dormevo.Sdk.Interface;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Interface;

namespace Nokia.Dormevo.Sdk.Protocol
{
    internal class RetrieveTermsOfServiceRequestParser : ResponseParser
    {
        protected readonly XNamespace _ns = "http://account.nokia.com/schemas/rest/v1_0";

        internal override object Parse(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                throw new ArgumentNullException("TOS retrieval Response Xml cannot be empty;", "xml");
            }
            XDocument xDocument = null;

            try
            {
                xDocument = XDocument.Parse(xml);
            }
            catch
            {
                throw new ArgumentException("Invalid Xml Input.", "xml");
            }

            XElement serviceQueryResponse = xDocument.Element(_ns + "serviceQueryResponse");

            NokiaUrls nokiaUrls = null;

            if (serviceQueryResponse != null)
            {
                nokiaUrls = new NokiaUrls();

                // Once the root matches, a tosUrl child must exist, since its Value is read
                // without a null check. The same holds for privacyPolicyUrl inside extensions.
                nokiaUrls.TermsOfServiceUrl = serviceQueryResponse.Element(_ns + "tosUrl").Value;

                XElement extensions = serviceQueryResponse.Element(_ns + "extensions");

                if (extensions != null)
                {
                    nokiaUrls.PrivacyPolicyUrl = extensions.Element(_ns + "privacyPolicyUrl").Value;
                }
            }

            return nokiaUrls;
        }
    }
}
