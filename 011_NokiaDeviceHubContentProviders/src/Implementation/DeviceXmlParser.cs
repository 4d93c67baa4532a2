/*
 * Turns device-list XML, given as a string or a stream, into a DeviceList of Device models. Both
 * public Parse overloads load an XDocument and hand it to the private Parse. That method reads the
 * version of the device-list root and dispatches to Parse_1_0 only for "1.0". The public overloads
 * swallow any exception raised while loading or while building the models. Callers therefore get
 * null for null input, malformed XML, an unknown version or a malformed device entry alike.
 */
using Nokia.DeviceHub.Models.Implementation;
using System;
using System.Collections.Generic;
using System.Device.Location;
using System.Linq;
using System.Xml.Linq;

namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    public class DeviceXmlParser : DeviceHubXmlParserBase, IDeviceXmlParser
    {

        public Models.Implementation.DeviceList Parse(string input)
        {
            if (input == null)
            {
                return null;
            }

            try
            {
                // XDocument.Parse throws on malformed text, and the catch below turns that into a
                // null result.
                var doc = XDocument.Parse(input);
                // Parse_1_0 builds its models inside this try. Errors while reading elements also
                // end up here and yield null rather than a partial list.
                return Parse(doc);
            }
            catch
            {
                // ignore parsing exceptions 
            }

            return null;
        }

        public Models.Implementation.DeviceList Parse(System.IO.Stream input)
        {
            if (input == null)
            {
                return null;
            }

            try
            {
                var doc = XDocument.Load(input);
                return Parse(doc);
            }
            catch
            {
                // ignore parsing exceptions 
            }

            return null;
        }

        private Models.Implementation.DeviceList Parse(XDocument doc)
        {
            var ver = GetVersionAttribute(doc, DeviceHubXmlNamespaces.Xndh + "device-list");
            // Any version value other than exactly "1.0" gives null instead of a list.
            if (ver == "1.0")
            {
                return Parse_1_0(doc);
            }

            return null;
        }

        /// <summary>
        /// Parse XML document into a model of v1.0, 
        /// note that the root element device-list has attribute of ver, optional
        /// </summary>
        private Models.Implementation.DeviceList Parse_1_0(XDocument doc)
        {
            var list = new Models.Implementation.DeviceList();

            // query all device elements, and then all supported capability elements
            var query = from d in doc.Descendants(DeviceHubXmlNamespaces.Xndh + "device")
                        select new
                        {
                            // Descendants matches device elements at any depth, and capability
                            // elements anywhere under each device. Wrapper elements such as
                            // capabilities therefore need no handling of their own.
                            query = d,
                            capabilities = from c in d.Descendants(DeviceHubXmlNamespaces.Xndh + "capability")
                                           select c
                        };

            // generate Device class
            var data = from d in query
                       select new
                       {
                           // Casting an XElement to string gives null when the element is missing.
                           // The ?? turns every absent field into an empty string, so the Device
                           // setters below always receive non-null text.
                           FriendlyName = (string)d.query.Element(DeviceHubXmlNamespaces.Xndh + "friendlyName") ?? string.Empty,
                           Nickname = (string)d.query.Element(DeviceHubXmlNamespaces.Xndh + "nickName") ?? string.Empty,
                           Type = (string)d.query.Element(DeviceHubXmlNamespaces.Xndh + "type") ?? string.Empty,
                           Guid = (string)d.query.Element(DeviceHubXmlNamespaces.Xndh + "guid") ?? string.Empty,
                           LastStatusChange = (string)d.query.Element(DeviceHubXmlNamespaces.Xndh + "lastStatusChange") ?? string.Empty,
                           LastSeenInfoTime = (string)d.query.Element(DeviceHubXmlNamespaces.Xndh + "lastSeenInfoTime") ?? string.Empty,
                           LastSeenInfoPosLat = (string)d.query.Element(DeviceHubXmlNamespaces.Xndh + "lastSeenInfoPosLat") ?? string.Empty,
                           LastSeenInfoPosLong = (string)d.query.Element(DeviceHubXmlNamespaces.Xndh + "lastSeenInfoPosLong") ?? string.Empty,
                           LastSeenInfoPlace = (string)d.query.Element(DeviceHubXmlNamespaces.Xndh + "lastSeenInfoPlace") ?? string.Empty,
                           Capabilities = d.capabilities
                       };

            // The queries above are lazy and only run during this loop, so exceptions from them
            // surface here and reach the catch in the public overloads.
            foreach (var item in data)
            {
                var device = new Device();
                device.FriendlyName = item.FriendlyName;
                device.Nickname = item.Nickname;
                // Type, status-change time and last-seen values arrive as raw text, and converting
                // them is left to the Device setters.
                device.SetType(item.Type);
                device.Guid = item.Guid;
                device.SetLastStatusChange(item.LastStatusChange);
                device.SetLastSeenInfo(item.LastSeenInfoTime,
                    item.LastSeenInfoPosLat, item.LastSeenInfoPosLong, item.LastSeenInfoPlace);

                device.Capabilities = new List<Models.ICapability>();
                if (item.Capabilities != null)
                {
                    foreach (var c in item.Capabilities)
                    {
                        var capability = new Models.Implementation.Capability();

                        // A capability without an endpoint-reference element gets an empty string.
                        capability.EndPointReference = (string)c.Element(DeviceHubXmlNamespaces.Xndh + "endpoint-reference") ?? string.Empty;

                        foreach (var p in c.Descendants(DeviceHubXmlNamespaces.Xndh + "property"))
                        {
                            // Each property element needs both a name and a value child. Reading
                            // Value on a missing child throws, which aborts the whole parse and
                            // gives null.
                            capability.Properties.Add(p.Element(DeviceHubXmlNamespaces.Xndh + "name").Value, p.Element(DeviceHubXmlNamespaces.Xndh + "value").Value);
                        }

                        foreach (var s in c.Descendants(DeviceHubXmlNamespaces.Xndh + "service"))
                        {
                            // Value returns all the text inside the service element, joined
                            // together.
                            capability.Services.Add(s.Value);
                        }

                        device.Capabilities.Add(capability);
                    }
                }

                list.Add(device);
            }

            return list;
        }
    }
}
