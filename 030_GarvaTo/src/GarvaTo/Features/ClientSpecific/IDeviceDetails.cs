/*
 * Combines device identity (DeviceIdentifier, Imei, ImsiHash, Mnc, Mcc), roaming, manufacturer,
 * model, OS, app store, preload, time zone and language facts with the network information
 * members. It also inherits IInitialisable.
 */
using System.Threading.Tasks;
using GarvaTo.Features.Utilities;
using Nokia.Music.Private.Settings;
using System.Collections.Generic;

namespace GarvaTo.Features.ClientSpecific
{
  /// <summary>
  /// INetworkStatus is listed here directly and also comes in through IDeviceNetworkInformation; C#
  /// merges the two into one set of members.
  /// </summary>
  public interface IDeviceDetails : IDeviceNetworkInformation, INetworkStatus, IInitialisable
  {
    bool HasImei { get; }

    string DeviceIdentifier { get; }

    string Mnc { get; }

    string Mcc { get; }

    string Imei { get; }

    string ImsiHash { get; }

    bool DeviceIsCurrentlyRoaming { get; }

    bool IsNokiaDevice { get; }

    bool IsSupportedDevice { get; }

    string ManufacturerName { get; }

    string ModelName { get; }

    string CompleteDeviceName { get; }

    string OSVersion { get; }

    string AppStoreName { get; }

    bool Preload { get; }

    string TimeZoneName { get; }

    string Language { get; }

    /// <summary>
    /// The returned type is a mutable Dictionary, so a caller that receives it can change its
    /// entries.
    /// </summary>
    Dictionary<string, string> LoggingInfo  { get; }

    /// <summary>
    /// The advertising id is the only member declared here that is returned as a Task.
    /// </summary>
    Task<string> GetAdvertisingId();
  }
}
