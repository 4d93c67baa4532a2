/*
 * Writes capabilities to a stream as a version 1.0 XML document. WriteToStream drops null input
 * and hands the rest to the versioned writer. That writer emits one root capabilities element
 * carrying the version attribute, then one capability element per item with its name, id and
 * endpoint-reference, followed by a matching-criteria block that holds properties as name/value
 * pairs and then services.
 */
namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;

    using Nokia.DeviceHub.Models;

    public class CapabilityXmlWriter : ICapabilityXmlWriter
    {
        /// <summary>
        /// Stores the given <see cref="ICapability"/> instances with the help
        /// system IO stream to the desired XML format.
        /// </summary>
        /// <param name="capabilities"> Capabilities to be stored.</param>
        /// <param name="streamToWrite"> System IO stream to write.</param>
        public void WriteToStream(IReadOnlyList<ICapability> capabilities, Stream streamToWrite)
        {
            // A null stream or null list writes nothing and throws nothing. An empty list still
            // produces a root element with its version attribute.
            if (streamToWrite == null || capabilities == null)
            {
                return;
            }

            WriteToStream_1_0(capabilities, streamToWrite);
        }

        /// <summary>
        /// Writes content files with the schema version 1.0.
        /// </summary>
        /// <param name="capabilities"> Capabilities to be stored.</param>
        /// <param name="streamToWrite">System IO stream to write.</param>
        private void WriteToStream_1_0(IReadOnlyList<ICapability> capabilities, Stream streamToWrite)
        {
            string VERSION = "1.0";

            XmlWriter writer = XmlWriter.Create(streamToWrite);

            // Emits the XML declaration before the root element.
            writer.WriteStartDocument();
            writer.WriteStartElement("capabilities", DeviceHubXmlNamespaces.Ndh);
            writer.WriteAttributeString("version", VERSION);

            foreach (ICapability capability in capabilities)
            {
                writer.WriteStartElement("capability", DeviceHubXmlNamespaces.Ndh);
                writer.WriteElementString("name", DeviceHubXmlNamespaces.Ndh, capability.Name);
                writer.WriteElementString("id", DeviceHubXmlNamespaces.Ndh, capability.Id);
                writer.WriteElementString("endpoint-reference", DeviceHubXmlNamespaces.Ndh, capability.EndPointReference);

                // Properties and services are nested together under this element, and both are
                // closed before the capability itself.
                writer.WriteStartElement("matching-criteria");

                writer.WriteStartElement("properties", DeviceHubXmlNamespaces.Ndh);
                
                // Each dictionary entry becomes a property element with name and value children.
                // An empty dictionary still leaves an empty properties element.
                foreach (var property in capability.Properties)
                {
                    writer.WriteStartElement("property", DeviceHubXmlNamespaces.Ndh);
                    writer.WriteElementString("name", DeviceHubXmlNamespaces.Ndh, property.Key);
                    writer.WriteElementString("value", DeviceHubXmlNamespaces.Ndh, property.Value);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();

                writer.WriteStartElement("services", DeviceHubXmlNamespaces.Ndh);

                // Each service string becomes its own service element. An empty list leaves an
                // empty services element.
                foreach (string service in capability.Services)
                {
                    writer.WriteElementString("service", DeviceHubXmlNamespaces.Ndh, service);
                }

                writer.WriteEndElement();

                // This closes matching-criteria and the next call closes capability. The end calls
                // must pair with the start calls in reverse order.
                writer.WriteEndElement();

                writer.WriteEndElement();
            }

            writer.WriteEndElement();
            writer.WriteEndDocument();
            // The XmlWriter is never disposed here, so Flush is what pushes the buffered output
            // into the stream. The stream stays open and remains the caller's to close.
            writer.Flush();
        }
    }
}
