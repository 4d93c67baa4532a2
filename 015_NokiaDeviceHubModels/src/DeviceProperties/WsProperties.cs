/*
 * Property keys with a ws- prefix for endpoint types, manufacturer, model, presentation URL,
 * category, device types, hashed name and MAC, and metadata version; Capability.FindType
 * classifies a wifi capability discovered by ws as Ws.
 */
namespace Nokia.DeviceHub.Models.DeviceProperties
{
    public class WsProperties
    {
        public const string END_POINT_TYPES = "ws-endpoint-types";
        public const string MANUFACTURER = "ws-manufacturer";
        public const string MANUFACTURER_URL = "ws-manufacturer-url";
        public const string MODEL_NAME = "ws-model-name";
        public const string MODEL_NUMBER = "ws-model-number";
        public const string MODEL_URL = "ws-model-url";
        public const string PRESENTATION_URL = "ws-presentation-url";
        public const string DEVICE_CATEGORY = "ws-device-category";
        public const string DEVICE_TYPES = "ws-types";
        public const string DEVICE_NAME_HASHED = "ws-device-name-hashed";
        public const string HASHED_MACADDRESS = "ws-mac-hashed";
        public const string METADATA_VERSION = "ws-metadata-version";
    }
}
