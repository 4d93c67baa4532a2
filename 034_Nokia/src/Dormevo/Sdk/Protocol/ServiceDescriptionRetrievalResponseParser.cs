/*
 * Extracts the terms-of-service URL, and the privacy-policy URL when one is given, from a
 * serviceQueryResponse into a NokiaUrls object.
 */
namespace Nokia.Dormevo.Sdk.Protocol
{
    using System;
    using System.Xml.Linq;

    using Nokia.Dormevo.Sdk.Interface;
    using Nokia.Noa.Sdk.Protocol;
    using Nokia.Noa.Sdk.Interface;

    /// <summary>
    /// Parses TOS retrieval responses.
    /// </summary>
    internal class ServiceDescriptionRetrievalResponseParser : ResponseParser
    {
        /// <summary>
        /// Defines namespace
        /// </summary>
        protected readonly XNamespace Namespace = "http://account.nokia.com/schemas/rest/v1_0";

        /// <summary>
        /// Parses the specified xml.
        /// </summary>
        /// <param name="xml">XML to be parsed.</param>
        /// <returns>Parsed response, as <see cref="NokiaUrls"/>.</returns>
        internal override object Parse(string xml)
        {
            // Null or empty input throws ArgumentNullException naming xml; malformed markup
            // becomes ArgumentException below.
            if (string.IsNullOrEmpty(xml))
            {
                throw new ArgumentNullException("xml", "TOS retrieval Response Xml cannot be empty;");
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

            XElement serviceQueryResponse = document.Element(this.Namespace + "serviceQueryResponse");
            NokiaUrls nokiaUrls = null;
            // A well-formed document with a different root yields null instead of an exception.
            if (serviceQueryResponse != null)
            {
                // tosUrl must exist under the root, since its Value is read without a null check.
                nokiaUrls = new NokiaUrls
                {
                    TermsOfServiceUrl =
                        serviceQueryResponse.Element(this.Namespace + "tosUrl").Value
                };
                XElement extensionsElement = serviceQueryResponse.Element(this.Namespace + "extensions");
                // PrivacyPolicyUrl stays unset when extensions is absent. If extensions is
                // present, privacyPolicyUrl must be inside it.
                if (extensionsElement != null)
                {
                    nokiaUrls.PrivacyPolicyUrl = extensionsElement.Element(this.Namespace + "privacyPolicyUrl").Value;
                }
            } 

            return nokiaUrls;
        }
    }
}
