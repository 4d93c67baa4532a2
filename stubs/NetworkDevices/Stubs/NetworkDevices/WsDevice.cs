// Stand-in for a WS-Discovery device on the network (its probe match and metadata).
namespace Stubs.NetworkDevices
{
    public sealed class WsDevice
    {
        public string Id { get; set; }
        /// <summary>Host name and workgroup as the metadata's relationship gives them, e.g. "PC/Workgroup:HOME".</summary>
        public string Computer { get; set; }
        public string Types { get; set; }
        public string Manufacturer { get; set; }
        public string ModelName { get; set; }
        public string ModelNumber { get; set; }
    }
}
