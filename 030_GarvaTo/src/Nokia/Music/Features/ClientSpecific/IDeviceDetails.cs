/*
 * Combines device identity with network state. It extends the network information, network status
 * and initialisation contracts, and adds carrier codes, an IMEI with a presence flag, and a hashed
 * IMSI. It also adds device naming, roaming and supported-device flags, a connection-change event,
 * a dictionary of debug logging values and an advertising identifier.
 */
using System.Threading.Tasks;
using Nokia.Music.Private.Settings;
using Nokia.Music.Features.Utilities;
using System.Collections.Generic;

namespace Nokia.Music.Features.ClientSpecific
{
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

      event System.EventHandler NetworkConnectionStatusChanged;

      /// <summary>
      /// Returns relevant debug logging information on the device 
      /// </summary>
      Dictionary<string, string> LoggingInfo { get; }

      /// <summary>
      /// Unlike the other members here, this one is asynchronous, so callers must await it to get
      /// the identifier.
      /// </summary>
      Task<string> GetAdvertisingId();
   }
}
