// Stand-in for a UPnP root device on the network (its description document's fields).
using System.Collections.Generic;

namespace Stubs.NetworkDevices
{
    public sealed class UpnpDevice
    {
        public string Udn { get; set; }
        public string FriendlyName { get; set; }
        public string DeviceType { get; set; }
        public string Manufacturer { get; set; }
        public string ModelName { get; set; }
        public string ModelNumber { get; set; }
        public List<string> Services { get; set; } = new List<string>();
    }
}
