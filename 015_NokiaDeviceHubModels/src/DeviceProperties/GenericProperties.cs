/*
 * Keys and values shared by all capability types: connection-type chooses the transport and, for
 * wifi, discovery-mechanism chooses between ssdp and ws.
 */
namespace Nokia.DeviceHub.Models.DeviceProperties
{
    public class GenericProperties
    {
        public const string CONNECTION_TYPE_KEY = "connection-type";
        public const string DISCOVERY_MECHANISM_KEY = "discovery-mechanism";
        /// <summary>
        /// Capability.FindType matches these values in case-sensitive switches.
        /// </summary>
        public const string CONNECTION_TYPE_WIFI = "wifi";
        public const string CONNECTION_TYPE_BLUETOOTH = "bluetooth";
        public const string CONNECTION_TYPE_BLE = "ble";
        public const string CONNECTION_TYPE_NFC = "nfc";
        public const string DISCOVERY_MECHANISM_SSDP = "ssdp";
        public const string DISCOVERY_MECHANISM_WS = "ws";
    }
}
