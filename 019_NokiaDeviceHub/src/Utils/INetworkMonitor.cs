/*
 * Contract that reports Wi-Fi state, the internet interface in use and the connected SSID, and
 * raises a status event.
 */
using System.Threading.Tasks;

namespace Nokia.DeviceHub.Utils
{
    public interface INetworkMonitor
    {
        event NetworkStatusChanged NetworkStatusChanged;
        bool IsWiFiConnected { get; }
        InternetInterfaceType InternetInterface { get; }
        string ConnectedWiFiNetworkSSID { get; }

        Task Resfresh();
    }
}
