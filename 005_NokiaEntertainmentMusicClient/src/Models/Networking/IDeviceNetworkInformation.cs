/*
 * Reports network state: operator name, cellular, roaming and Wi-Fi flags, availability and
 * connection type, with an event that carries the new availability value.
 */
using System;

namespace Nokia.Entertainment.Music.Client.Models.Networking
{
    public interface IDeviceNetworkInformation
    {
        string CellularMobileOperator { get; }

        bool IsCellularDataEnabled { get; }

        bool IsCellularDataRoamingEnabled { get; }

        bool IsNetworkAvailable { get; }

        bool IsWiFiEnabled { get; }

        NetworkConnectionType NetworkConnectionType { get; }

        event Action<bool> IsNetworkAvailableChanged;
    }

    /// <summary>
    /// Unknown is zero, so an unset connection type reads as Unknown.
    /// </summary>
    public enum NetworkConnectionType
    {
        Unknown,
        PassThrough,
        Cellular,
        Wifi
    }

    public delegate void NetworkConnectionTypeDelegate(NetworkConnectionType networkConnectionType);
}
