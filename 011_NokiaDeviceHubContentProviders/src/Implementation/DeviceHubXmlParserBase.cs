namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// Device Hub specific XML parser. Contains common methods used by parsers.
    /// </summary>
    public abstract class DeviceHubXmlParserBase
    {
        /// <summary>
        /// Get version of content file.
        /// </summary>
        /// <param name="doc"> XML document.</param>
        /// <param name="elementName"> XML element containing version. </param>
        /// <returns> Version string value. </returns>
        protected virtual string GetVersionAttribute(XDocument doc, XName elementName)
        {
            return GetAttribute(doc, elementName, "version");
        }

        /// <summary>
        /// Get attribute from the document.
        /// </summary>
        /// <param name="doc"> XML document.</param>
        /// <param name="elementName"> XML element containing attribute.</param>
        /// <param name="attributeName"> Searched attribute.</param>
        /// <returns> Attribute string value.</returns>
        protected virtual string GetAttribute(XDocument doc, XName elementName, string attributeName)
        {
            // Only the first matching element in document order is used; later ones with the same
            // name are ignored.
            XElement element = doc.Descendants(elementName).FirstOrDefault();

            // Returning null lets callers treat a missing element and a missing attribute alike.
            if (element == null)
            {
                return null;
            }

            return (element.Attribute(attributeName) != null) ?
                element.Attribute(attributeName).Value : null;
        }
    }
}
