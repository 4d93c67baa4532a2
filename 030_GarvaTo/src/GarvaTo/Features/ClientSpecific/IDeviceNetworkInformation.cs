/*
 * Reports the cellular operator, whether cellular data, data roaming and Wi-Fi are enabled, and
 * the current ConnectionType, in addition to the INetworkStatus members.
 */
using Nokia.Music.Types;
using Nokia.Music.Private.Settings;

namespace GarvaTo.Features.ClientSpecific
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
