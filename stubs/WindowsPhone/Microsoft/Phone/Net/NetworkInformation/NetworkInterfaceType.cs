// Stand-in for Microsoft.Phone.Net.NetworkInformation.NetworkInterfaceType (Windows Phone).
namespace Microsoft.Phone.Net.NetworkInformation
{
    public enum NetworkInterfaceType
    {
        None,
        Ethernet,
        Wireless80211,
        MobileBroadbandGsm,
        MobileBroadbandCdma,
    }
}
