/*
 * Declares the device's network state: the operator, the cellular, roaming and WiFi flags, the
 * connection type, and an event that carries the new availability value.
 */
using System;
using Nokia.Music.Types;

namespace Nokia.Music.Features.NetworkInformation
{
    public interface IDeviceNetworkInformation
    {
        string CellularMobileOperator { get; }
        bool IsCellularDataEnabled { get; }
        bool IsCellularDataRoamingEnabled { get; }
        bool IsNetworkAvailable { get; }
        bool IsWiFiEnabled { get; }
        ConnectionType NetworkConnectionType { get; }

        event Action<bool> IsNetworkAvailableChanged;
    }
}
