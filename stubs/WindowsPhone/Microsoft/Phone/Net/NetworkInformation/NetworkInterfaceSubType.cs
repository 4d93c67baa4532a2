// Stand-in for Microsoft.Phone.Net.NetworkInformation.NetworkInterfaceSubType (Windows Phone).
namespace Microsoft.Phone.Net.NetworkInformation
{
    public enum NetworkInterfaceSubType
    {
        Unknown = 0,
        Cellular_GPRS = 1,
        Cellular_1XRTT = 2,
        Cellular_EVDO = 3,
        Cellular_EDGE = 4,
        Cellular_3G = 5,
        Cellular_HSPA = 6,
        Cellular_EVDV = 7,
        Desktop_PassThru = 8,
        WiFi = 9,
        Cellular_LTE = 11,
        Cellular_EHRPD = 12
    }
}
