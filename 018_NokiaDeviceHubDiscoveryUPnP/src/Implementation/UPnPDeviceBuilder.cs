using System;
using System.Collections.Generic;
using System.Linq;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.DeviceProperties;
using Nokia.DeviceHub.Models.Implementation;

namespace Nokia.DeviceHub.Discovery.UPnP.Implementation
{
    /// <summary>
    /// Builds the generic device for a described UPnP device, as WsDeviceBuilder does for WS devices:
    /// one capability keyed by the device's UDN, holding the description's fields.
    /// </summary>
    public class UPnPDeviceBuilder : IUPnPDeviceBuilder
    {
        private IHasher hasher;
        private IUPnPDeviceTypeDetector typeDetector;

        public UPnPDeviceBuilder(IHasher inHasher, IUPnPDeviceTypeDetector inTypeDetector)
        {
            hasher = inHasher;
            typeDetector = inTypeDetector;
        }

        public IDevice BuildGenericDevice(UPnPDevice upnpDevice)
        {
            try
            {
                var device = new Device
                {
                    FriendlyName = upnpDevice.FriendlyName,
                    Nickname = upnpDevice.FriendlyName,
                    Status = AvailabilityStatusType.Present,
                    Type = typeDetector.DetectDeviceType(upnpDevice),
                };
                device.Capabilities.Clear();
                var capability = new Capability
                {
                    EndPointReference = upnpDevice.UDN,
                    Status = AvailabilityStatusType.Present,
                };
                capability.Properties.Add("ip-address", upnpDevice.DeviceIPEndPoint.Address.ToString());
                capability.Properties.Add("connection-type", "wifi");
                capability.Properties.Add("discovery-mechanism", "upnp");
                AddDescription(upnpDevice, capability.Properties);
                AddDescription(upnpDevice, capability.AnalyticsMetadata);
                capability.Services = upnpDevice.Services.Select(s => s.ServiceType).ToList();
                device.Capabilities.Add(capability);
                return device;
            }
            catch
            {
            }
            return null;
        }

        private void AddDescription(UPnPDevice d, IDictionary<string, string> dictionary)
        {
            AddNonEmptyValue(UpnpProperties.UPNP_DEVICE_TYPE_KEY, d.DeviceType, dictionary);
            AddNonEmptyValue(UpnpProperties.UPNP_MODEL_NAME_KEY, d.ModelName, dictionary);
            AddNonEmptyValue(UpnpProperties.UPNP_MANUFACTURER_KEY, d.Manufacturer, dictionary);
            AddNonEmptyValue(UpnpProperties.UPNP_MANUFACTURER_URL_KEY, d.ManufacturerURL, dictionary);
            AddNonEmptyValue(UpnpProperties.UPNP_UDN_KEY, d.UDN, dictionary);
            AddNonEmptyValue(UpnpProperties.UPNP_MODEL_NUMBER_KEY, d.ModelNumber, dictionary);
            AddNonEmptyValue(UpnpProperties.UPNP_MODEL_URL_KEY, d.ModelURL, dictionary);
            AddNonEmptyValue(UpnpProperties.UPNP_MODEL_DESCRIPTION_KEY, d.ModelDescription, dictionary);
            AddNonEmptyValue(UpnpProperties.UPNP_UPC, d.UPC, dictionary);
            if (d.SpecVersion != null)
            {
                AddNonEmptyValue(UpnpProperties.UPNP_SPEC_VERSION, d.SpecVersion.ToString(), dictionary);
            }
            if (d.MSearchResponse != null)
            {
                AddNonEmptyValue(UpnpProperties.UPNP_LOCATION_KEY, d.MSearchResponse.Location, dictionary);
                AddNonEmptyValue(UpnpProperties.UPNP_SERVER_KEY, d.MSearchResponse.Server, dictionary);
                AddNonEmptyValue(UpnpProperties.UPNP_MSEARCH_TERM, d.MSearchResponse.ST, dictionary);
            }
            AddNonEmptyValue(UpnpProperties.UPNP_SERVICE_STRING, string.Join(",", d.Services.Select(s => s.ServiceType)), dictionary);
            // The device name is stored only in hashed form, never as clear text.
            AddNonEmptyValue(UpnpProperties.UPNP_FRIENDLY_NAME_HASHED, hasher.ComputeHash(d.FriendlyName), dictionary);
        }

        private void AddNonEmptyValue(string key, string value, IDictionary<string, string> dictionary)
        {
            if (!String.IsNullOrWhiteSpace(value))
            {
                dictionary[key] = value;
            }
        }
    }
}
