/*
 * Kinds of internet connection: none, Wi-Fi or cellular.
 */
namespace Nokia.DeviceHub.Utils
{
    public enum InternetInterfaceType
    {
        None,
        WiFi,
        Cellular
    }
}
