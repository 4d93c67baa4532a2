using System;
using System.Linq;
using System.Xml.Linq;

namespace Nokia.DeviceHub.Discovery.UPnP.Implementation
{
    /// <summary>
    /// Reads a UPnP device description document (urn:schemas-upnp-org:device-1-0): spec version,
    /// the root device's fields and its services. A document without a device element is refused.
    /// </summary>
    public class UPnPDeviceParser : IUPnPDeviceParser
    {
        private static readonly XNamespace Ns = "urn:schemas-upnp-org:device-1-0";

        public bool TryParse(string input, out UPnPDevice device)
        {
            device = null;
            if (string.IsNullOrWhiteSpace(input))
            {
                return false;
            }
            try
            {
                var root = XDocument.Parse(input).Root;
                var xdevice = root == null ? null : root.Element(Ns + "device");
                if (xdevice == null)
                {
                    return false;
                }
                var spec = root.Element(Ns + "specVersion");
                device = new UPnPDevice
                {
                    SpecVersion = spec == null ? null : new UPnPSpecVersion { Major = Value(spec, "major"), Minor = Value(spec, "minor") },
                    DeviceType = Value(xdevice, "deviceType"),
                    FriendlyName = Value(xdevice, "friendlyName"),
                    Manufacturer = Value(xdevice, "manufacturer"),
                    ManufacturerURL = Value(xdevice, "manufacturerURL"),
                    ModelDescription = Value(xdevice, "modelDescription"),
                    ModelName = Value(xdevice, "modelName"),
                    ModelNumber = Value(xdevice, "modelNumber"),
                    ModelURL = Value(xdevice, "modelURL"),
                    UDN = Value(xdevice, "UDN"),
                    UPC = Value(xdevice, "UPC")
                };
                var services = xdevice.Element(Ns + "serviceList");
                if (services != null)
                {
                    device.Services = services.Elements(Ns + "service").Select(s => new UPnPService
                    {
                        ServiceType = Value(s, "serviceType"),
                        ServiceId = Value(s, "serviceId"),
                        SCPDURL = Value(s, "SCPDURL"),
                        ControlURL = Value(s, "controlURL"),
                        EventSubURL = Value(s, "eventSubURL")
                    }).ToList();
                }
                return !string.IsNullOrWhiteSpace(device.DeviceType) && !string.IsNullOrWhiteSpace(device.UDN);
            }
            catch (Exception)
            {
                device = null;
                return false;
            }
        }

        private static string Value(XElement parent, string name)
        {
            var e = parent.Element(Ns + name);
            return e == null ? string.Empty : e.Value.Trim();
        }
    }
}
