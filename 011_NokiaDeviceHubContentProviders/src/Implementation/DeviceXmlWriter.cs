/*
 * Serialises a list of devices to a stream as a version 1.0 device-list XML document in the Ndh
 * namespace. WriteToStream checks its arguments and delegates to WriteToStream_1_0. That method
 * emits one device element per device, holding its fields, optional last-seen data and nested
 * capabilities with their properties and services. Dates and coordinates use invariant formatting,
 * so the text does not depend on the current culture.
 */
using Nokia.DeviceHub.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    /// <summary>
    /// Xml serializer
    /// </summary>
    public class DeviceXmlWriter : IDeviceXmlWriter
    {
        /// <summary>
        /// Serialize the devices into stream
        /// </summary>
        /// <param name="devices">Devices to serialize</param>
        /// <param name="streamToWrite">Stream to serialize into</param>
        public void WriteToStream(IReadOnlyList<IDevice> devices, Stream streamToWrite)
        {
            // With either argument null, the method returns without writing anything and without
            // signalling an error.
            if (streamToWrite == null || devices == null)
            {
                return;
            }

            // Any failure while writing is passed on to the caller, since the stream may be left
            // with a partial document.
            try
            {
                WriteToStream_1_0(devices, streamToWrite);
            }
            catch (IOException)
            {
                // Passed on to the caller.
                throw;
            }
            catch (Exception)
            {
                // Passed on to the caller.
                throw;
            }
        }

        private void WriteToStream_1_0(IReadOnlyList<IDevice> devices, Stream streamToWrite)
        {
            string ver = "1.0";

            // XmlWriter.Create with default settings writes UTF-8 and buffers its output. The
            // Flush at the end pushes that output into streamToWrite.
            XmlWriter writer = XmlWriter.Create(streamToWrite);
            writer.WriteStartDocument();
            writer.WriteStartElement("device-list", DeviceHubXmlNamespaces.Ndh);
            // The root carries the format version as a "version" attribute with the value "1.0".
            writer.WriteAttributeString("version", ver);

            foreach (IDevice dev in devices)
            {
                writer.WriteStartElement("device", DeviceHubXmlNamespaces.Ndh);

                writer.WriteElementString("friendlyName", DeviceHubXmlNamespaces.Ndh, dev.FriendlyName);
                writer.WriteElementString("nickName", DeviceHubXmlNamespaces.Ndh, dev.Nickname);
                writer.WriteElementString("type", DeviceHubXmlNamespaces.Ndh, dev.Type.ToString());
                writer.WriteElementString("guid", DeviceHubXmlNamespaces.Ndh, dev.Guid);
                // The backslash-escaped slashes make the separators literal, so the text is
                // day/month/year with a 24-hour time whatever the culture's date separator.
                writer.WriteElementString("lastStatusChange", DeviceHubXmlNamespaces.Ndh, dev.LastStatusChange.ToString("dd\\/MM\\/yyyy HH:mm:ss", DateTimeFormatInfo.InvariantInfo));

                // When LastSeenInfo is null, the four lastSeenInfo elements are left out entirely
                // rather than written empty.
                if (dev.LastSeenInfo != null)
                {
                    writer.WriteElementString("lastSeenInfoTime", DeviceHubXmlNamespaces.Ndh, dev.LastSeenInfo.Item1.ToString("dd\\/MM\\/yyyy HH:mm:ss", DateTimeFormatInfo.InvariantInfo));
                    // A missing coordinate writes empty latitude and longitude. The invariant
                    // culture keeps the decimal point, so 60.5 is written "60.5" and not "60,5" in
                    // cultures that use a decimal comma.
                    writer.WriteElementString("lastSeenInfoPosLat", DeviceHubXmlNamespaces.Ndh, dev.LastSeenInfo.Item2 != null ? dev.LastSeenInfo.Item2.Latitude.ToString(CultureInfo.InvariantCulture) : string.Empty);
                    writer.WriteElementString("lastSeenInfoPosLong", DeviceHubXmlNamespaces.Ndh, dev.LastSeenInfo.Item2 != null ? dev.LastSeenInfo.Item2.Longitude.ToString(CultureInfo.InvariantCulture) : string.Empty);
                    writer.WriteElementString("lastSeenInfoPlace", DeviceHubXmlNamespaces.Ndh, dev.LastSeenInfo.Item3 != null ? dev.LastSeenInfo.Item3 : string.Empty);
                }

                // The capabilities, properties and services wrappers are always written. A device
                // with no capabilities still gets an empty capabilities element.
                writer.WriteStartElement("capabilities", DeviceHubXmlNamespaces.Ndh);
                foreach (var cap in dev.Capabilities)
                {
                    writer.WriteStartElement("capability", DeviceHubXmlNamespaces.Ndh);

                    writer.WriteElementString("endpoint-reference", DeviceHubXmlNamespaces.Ndh, cap.EndPointReference);

                    writer.WriteStartElement("properties", DeviceHubXmlNamespaces.Ndh);
                    // Each key becomes a property element holding name and value children, in the
                    // order the Properties collection enumerates its keys.
                    foreach (var key in cap.Properties.Keys)
                    {
                        writer.WriteStartElement("property", DeviceHubXmlNamespaces.Ndh);
                        writer.WriteElementString("name", DeviceHubXmlNamespaces.Ndh, key);
                        writer.WriteElementString("value", DeviceHubXmlNamespaces.Ndh, cap.Properties[key]);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();

                    writer.WriteStartElement("services", DeviceHubXmlNamespaces.Ndh);
                    foreach (var service in cap.Services)
                    {
                        writer.WriteElementString("service", DeviceHubXmlNamespaces.Ndh, service);
                    }
                    writer.WriteEndElement();

                    writer.WriteEndElement(); // end of "capability"
                }
                writer.WriteEndElement(); // end of "capabilities"

                writer.WriteEndElement(); // end of "device"
            }

            // Closes device-list. WriteEndDocument then closes any element that is still open.
            writer.WriteEndElement();
            writer.WriteEndDocument();
            // Flushing without closing the writer leaves streamToWrite open for the caller to use
            // or dispose.
            writer.Flush();
        }
    }
}
