namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    using Nokia.DeviceHub.Models;
    using Nokia.DeviceHub.Models.Implementation;

    /// <summary>
    /// Parser used to extract Capability data from XML format.
    /// </summary>
    public class CapabilityXmlParser : DeviceHubXmlParserBase, ICapabilityXmlParser
    {
        /// <summary>
        /// Parses the given string XML into List of <see cref="ICapability"/>. Returns null if fails. 
        /// </summary>
        /// <param name="capabilities"> XML in string format.</param>
        /// <returns> List that contains parsed Capability collection.</returns>
        public List<ICapability> Parse(string capabilities)
        {
            // Any parse failure, including null or malformed input, yields null instead of an
            // exception.
            try
            {
                XDocument doc = XDocument.Parse(capabilities);

                return Parse(doc);
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Parses the given streamed XML into List of <see cref="ICapability"/>. Returns null if fails. 
        /// </summary>
        /// <param name="capabilities"> XML document as a stream.</param>
        /// <returns> List that contains parsed Capability collection.</returns>
        public List<ICapability> Parse(Stream capabilities)
        {
            // Stream loading failures also yield null; the stream is not disposed here.
            try
            {
                XDocument doc = XDocument.Load(capabilities);

                return Parse(doc);
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Check if given XML Document's version and call appropriate parsing with it.
        /// </summary>
        /// <param name="doc"> XML Document.</param>
        /// <returns> Parsed list of <see cref="ICapability"/></returns>
        private List<ICapability> Parse(XDocument doc)
        {
            // The version is read from the first namespaced "capabilities" element.
            string version = GetVersionAttribute(doc, DeviceHubXmlNamespaces.Xndh + "capabilities");

            // Only version "1.0" is understood; any other or absent version returns null rather
            // than an empty list.
            if (version == "1.0")
            {
                return Parse_1_0(doc);
            }

            return null;
        }

        /// <summary>
        /// Version 1.0 parsing of XML Document
        /// </summary>
        /// <param name="doc">XML Document</param>
        /// <returns>Parsed list of <see cref="ICapability"/></returns>
        private List<ICapability> Parse_1_0(XDocument doc)
        {
            List<Capability> capabilities = new List<Capability>();

            // Descendants is used rather than Element, so "properties" and "services" are found
            // even when nested under "matching-criteria" as the writer emits them. The null checks
            // below never hit, since Descendants returns an empty sequence, not null.
            var capaElements = doc.Descendants(DeviceHubXmlNamespaces.Xndh + "capability")
                   .Select(query => new { query, propertyElements = query.Descendants(DeviceHubXmlNamespaces.Xndh + "properties") })
                   .Select(a => new { a, serviceElements = a.query.Descendants(DeviceHubXmlNamespaces.Xndh + "services") })
                   .Select(s => new
                   {
                       Name = (string)s.a.query.Element(DeviceHubXmlNamespaces.Xndh + "name") ?? string.Empty,
                       Id = (string)s.a.query.Element(DeviceHubXmlNamespaces.Xndh + "id") ?? string.Empty,
                       EndPointReference = (string)s.a.query.Element(DeviceHubXmlNamespaces.Xndh + "endpoint-reference") ?? string.Empty,
                       DeviceProperties = s.a.propertyElements != null ? s.a.propertyElements.Descendants(DeviceHubXmlNamespaces.Xndh + "property") : null,
                       DeviceServices = s.serviceElements != null ? s.serviceElements.Descendants() : null
                   });
     
            foreach (var capaElement in capaElements)
            {
                var parsed = new Capability
                {
                    Name = capaElement.Name,
                    Id = capaElement.Id,
                    EndPointReference = capaElement.EndPointReference,
                    Properties = new Dictionary<string, string>(),
                    Services = new List<string>()
                };

                // Every descendant of the services element is taken as a service, whatever its
                // name; blank values are skipped.
                if (capaElement.DeviceServices != null && capaElement.DeviceServices.Count() > 0)
                {
                    foreach (var serviceElement in capaElement.DeviceServices)
                    {
                        var serviceNameValue = (string)serviceElement ?? string.Empty;

                        if (!string.IsNullOrWhiteSpace(serviceNameValue))
                        {
                            parsed.Services.Add(serviceNameValue);
                        }
                    }
                }

                // The check looks at the property elements' children, so properties without name
                // or value children are skipped.
                if (capaElement.DeviceProperties != null && capaElement.DeviceProperties.Descendants().Count() > 0)
                {
                    foreach (var pElement in capaElement.DeviceProperties)
                    {
                        // Add throws on a repeated property name; that exception reaches the outer
                        // catch and the whole parse returns null.
                        parsed.Properties.Add(
                        (string)pElement.Element(DeviceHubXmlNamespaces.Xndh + "name"),
                        (string)pElement.Element(DeviceHubXmlNamespaces.Xndh + "value"));
                    }
                }

                capabilities.Add(parsed);
            }

            // Converts to the interface list the callers expect.
            return capabilities.ToList<ICapability>();
        }
    }
}
