/*
 * Property keys for UPnP details of a capability: device type, model name, number, URL and
 * description, manufacturer, UDN, location, server, search term, hashed friendly name, UPC, spec
 * version and service string. Capability.FindType classifies a wifi capability whose
 * discovery-mechanism is ssdp as UPnP.
 */
namespace Nokia.DeviceHub.Models.DeviceProperties
{
    public class UpnpProperties
    {
        public const string UPNP_DEVICE_TYPE_KEY = "upnp-device-type";
        public const string UPNP_MODEL_NAME_KEY = "upnp-model-name";
        public const string UPNP_MANUFACTURER_KEY = "upnp-manufacturer";
        public const string UPNP_MANUFACTURER_URL_KEY = "upnp-manufacturer-url";
        public const string UPNP_UDN_KEY = "upnp-udn";
        public const string UPNP_LOCATION_KEY = "upnp-location";
        public const string UPNP_SERVER_KEY = "upnp-server";
        public const string UPNP_MODEL_NUMBER_KEY = "upnp-model-number";
        public const string UPNP_MODEL_URL_KEY = "upnp-model-url";
        public const string UPNP_MODEL_DESCRIPTION_KEY = "upnp-model-description";
        public const string UPNP_MSEARCH_TERM = "upnp-msearch-term";
        public const string UPNP_FRIENDLY_NAME_HASHED = "upnp-friendlyname-hashed";
        public const string UPNP_UPC = "upnp-upc";
        public const string UPNP_SPEC_VERSION = "upnp-spec-version";
        public const string UPNP_SERVICE_STRING = "upnp-service-string";
    }
}
