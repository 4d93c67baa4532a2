/*
 * Property keys for a wifi capability's IP and MAC address.
 */
namespace Nokia.DeviceHub.Models.DeviceProperties
{
    public class WifiProperties
    {
        public const string IP_ADDRESS_KEY = "ip-address";
        public const string MAC_ADDRESS_KEY = "mac-address";
    }
}
