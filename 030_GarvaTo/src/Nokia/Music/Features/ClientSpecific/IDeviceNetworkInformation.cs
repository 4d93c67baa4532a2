/*
 * Network view of the device: the operator name, the cellular data and data-roaming switches, the
 * Wi-Fi state and the current connection type, layered on INetworkStatus.
 */
using Nokia.Music.Private.Settings;
using Nokia.Music.Types;

namespace Nokia.Music.Features.ClientSpecific
{
    public interface IDeviceNetworkInformation : INetworkStatus
    {
        string CellularMobileOperator { get; }
        bool IsCellularDataEnabled { get; }
        bool IsCellularDataRoamingEnabled { get; }
        bool IsWiFiEnabled { get; }
        ConnectionType NetworkConnectionType { get; }
    }
}
