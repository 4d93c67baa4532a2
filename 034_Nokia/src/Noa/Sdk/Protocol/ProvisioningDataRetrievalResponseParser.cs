/*
 * Turns provisioning XML into a ProvisioningData object that lists each provider with its EULA,
 * default branding and localized branding. The root is accepted with or without the provisioning
 * namespace, but all child elements and attributes are looked up without a namespace. Missing
 * attributes and elements become empty strings through the two Safe helpers, and each provider's
 * optional parts stay null when absent. A document without a provisioning root yields null.
 */
using Nokia.Noa.Sdk.Data;

using System;
using System.Xml.Linq;
using System.Collections.Generic;
using Nokia.Dormevo.Sdk.Data;

namespace Nokia.Noa.Sdk.Protocol
{
    internal class ProvisioningDataRetrievalResponseParser : ResponseParser
    {
        protected readonly XNamespace Namespace = "http://account.vendor.example/schemas/provisioning/v1_0";

        internal override Object Parse( String xml )
        {
            XDocument doc = SafeXMLParse(xml);
            ProvisioningData provisioningData = null;

            // The namespace-qualified root is tried first and the unqualified name is the
            // fallback, so both forms are accepted.
            XElement provElement = doc.Element(Namespace + "provisioning");
            if (provElement == null)
            {
                provElement = doc.Element("provisioning");
            }

            if (provElement != null)
            {
                provisioningData = new ProvisioningData();
                provisioningData.ProvisioningVersion = SafeAttributeParseString(provElement.Attribute("version"));
                IEnumerator<XElement> providerEnum = provElement.Elements("provider").GetEnumerator();
                XElement proElement = null;

                // With no provider elements, ProviderList is left unset on the returned object
                // instead of being set to an empty list.
                if (providerEnum.MoveNext())
                {
                    Provider provider = null;
                    Eula eula = null;
                    BrandingInfo defaultBrandingInfo = null;
                    List<BrandingInfo> localizedBrandingInfoList = null;

                    List<Provider> providerList = new List<Provider>();

                    do
                    {
                        proElement = providerEnum.Current;
                        // Reset at the top of every pass so a provider without a eula or branding
                        // element does not inherit the previous provider's values.
                        eula = null;
                        defaultBrandingInfo = null;
                        localizedBrandingInfoList = null;
                        string providerId = SafeAttributeParseString(proElement.Attribute("id"));
                
                        XElement eulaElement = proElement.Element("eula");
                        if (eulaElement != null)
                        {
                            eula = SetEula(eulaElement);
                        }

                        XElement defaultBrandingInfoElement = proElement.Element("defaultBrandingInfo");
                        if (defaultBrandingInfoElement != null)
                        {
                            defaultBrandingInfo = SetBrandingInfo(defaultBrandingInfoElement);
                        }

                        // Each localizedBrandingInfos child becomes one BrandingInfo; if there are
                        // none, the list stays null instead of empty.
                        IEnumerator<XElement> localizedBrandingInfoEnum = proElement.Elements("localizedBrandingInfos").GetEnumerator();
                        XElement localizedBrandingInfoElement = null;
                        if (localizedBrandingInfoEnum.MoveNext())
                        {
                            localizedBrandingInfoList = new List<BrandingInfo>();
                            do
                            {
                                localizedBrandingInfoElement = localizedBrandingInfoEnum.Current; 
                                localizedBrandingInfoList.Add(SetBrandingInfo(localizedBrandingInfoElement));
                            }
                            while (localizedBrandingInfoEnum.MoveNext());
                        }

                        // Providers are added in document order, including any whose id attribute
                        // is missing and so reads as an empty string.
                        provider = new Provider(providerId,eula, defaultBrandingInfo, localizedBrandingInfoList);
                        providerList.Add(provider);
                    }
                    while (providerEnum.MoveNext());

                    provisioningData.ProviderList = providerList;
                }
                
            }
            return provisioningData;
        }

        private XDocument SafeXMLParse(string xml)
        {
            XDocument doc = null;
            if (String.IsNullOrEmpty(xml))
            {
                // Empty input and unparsable XML raise exceptions instead of returning null, so
                // only a missing root gives a null result.
                throw new ArgumentNullException("Registration Response Xml cannot be empty;", "xml");
            }

            try
            {
                doc = XDocument.Parse(xml);
            }
            catch
            {
                throw new ArgumentException("Invalid Xml Input.", "xml");
            }

            return doc;
        }

        private Eula SetEula(XElement eulaElement)
        {
            string url = SafeAttributeParseString(eulaElement.Attribute("url"));
            string version = SafeAttributeParseString(eulaElement.Attribute("version"));

            return new Eula(version,url);
        }

        private BrandingInfo SetBrandingInfo(XElement brandingInfoElement)
        {
            string languageId = SafeAttributeParseString(brandingInfoElement.Attribute("languageId"));
            // The icon element's text is the icon URL and its type attribute is the icon type. The
            // icon element must exist because its attribute is read directly, while a missing name
            // becomes an empty string.
            string iconUrl = SafeElementParseString(brandingInfoElement.Element("icon"));
            string name = SafeElementParseString(brandingInfoElement.Element("name"));
            XElement iconElement = brandingInfoElement.Element("icon");
            string iconType = SafeAttributeParseString(iconElement.Attribute("type"));

            Icon icon = new Icon(iconUrl, iconType);
            return new BrandingInfo(languageId, name, icon);
        }

        /// <summary>
        /// Returns an empty string for a missing attribute, so the parsed values are never null.
        /// </summary>
        private string SafeAttributeParseString(XAttribute attribute)
        {
            if (attribute != null)
            {
                return attribute.Value;
            }
            else
            {
                return string.Empty;
            }
        }

        private String SafeElementParseString(XElement element)
        {
            if (element != null)
            {
                return element.Value;
            }
            else
            {
                return string.Empty;
            }
        }

    }
}
