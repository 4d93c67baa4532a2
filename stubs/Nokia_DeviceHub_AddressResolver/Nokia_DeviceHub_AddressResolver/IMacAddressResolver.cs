// Stand-in for the native address resolver interface (IP address to hardware address).
namespace Nokia_DeviceHub_AddressResolver
{
    public interface IMacAddressResolver
    {
        string ResolveMacAddress(string ipAddress, out int error);
    }
}
