// Stand-in for Microsoft.Phone.Net.NetworkInformation.NetworkInterface (Windows Phone): the stand-in phone's
// connection is WiFi while this machine has a network, none otherwise.
namespace Microsoft.Phone.Net.NetworkInformation
{
    public static class NetworkInterface
    {
        public static NetworkInterfaceType NetworkInterfaceType
        {
            get
            {
                return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable()
                    ? NetworkInterfaceType.Wireless80211
                    : NetworkInterfaceType.None;
            }
        }
    }
}
