// Stand-in support: the network devices of devices.json.
using System.Collections.Generic;

namespace Stubs.NetworkDevices
{
    public sealed class DeviceSet
    {
        public List<UpnpDevice> Upnp { get; set; } = new List<UpnpDevice>();
        public List<WsDevice> Ws { get; set; } = new List<WsDevice>();
    }
}
