// Stand-in for Windows.Networking.HostNameType.
namespace Windows.Networking
{
    public enum HostNameType
    {
        DomainName = 0,
        Ipv4 = 1,
        Ipv6 = 2,
        Bluetooth = 3
    }
}
