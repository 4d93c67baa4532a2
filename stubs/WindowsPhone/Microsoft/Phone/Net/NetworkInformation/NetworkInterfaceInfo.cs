// Stand-in for Microsoft.Phone.Net.NetworkInformation.NetworkInterfaceInfo (Windows Phone).
namespace Microsoft.Phone.Net.NetworkInformation
{
    public sealed class NetworkInterfaceInfo
    {
        public string InterfaceName { get; internal set; }
        public string Description { get; internal set; }
        public NetworkInterfaceType InterfaceType { get; internal set; }
        public NetworkInterfaceSubType InterfaceSubtype { get; internal set; }
        public ConnectState InterfaceState { get; internal set; }
        public int Bandwidth { get; internal set; }
    }
}
