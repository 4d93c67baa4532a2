// Stand-in for Windows.Networking.Proximity.PeerDiscoveryTypes.
using System;

namespace Windows.Networking.Proximity
{
    [Flags]
    public enum PeerDiscoveryTypes
    {
        None = 0,
        Browse = 1,
        Triggered = 2
    }
}
