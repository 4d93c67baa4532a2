using System.Collections.Generic;
using Windows.Networking.Proximity;

namespace Nokia.DeviceHub.Common
{
  /// <summary>
  /// Read-only view over a Proximity PeerInformation; every property reads the wrapped object each
  /// time.
  /// </summary>
  public class DHPeerInformation : IPeerInformation
  {
    private PeerInformation peerInformation;
    public DHPeerInformation(PeerInformation pi)
    {
      peerInformation = pi;
      // Starts empty so callers can add extra data without a null check.
      BackingObjects = new List<object>();
    }

    // device type
    public string Type
    {
      get
      {
        return peerInformation.HostName.Type.ToString();
      }
    }

    // device's friendly name
    public string FriendlyName
    {
      get
      {
        return peerInformation.DisplayName;
      }
    }

    // device's mac addrees
    public string MacAddress
    {
      get
      {
        // The host name's display name holds the Bluetooth address, e.g. "(11:22:33:44:55:66)".
        return peerInformation.HostName.DisplayName;
      }
    }

    // property to keep the raw exta data
    // specific to beacon, bt and ssdp discoveries.
    public List<object> BackingObjects { get; set; }
  }
}
