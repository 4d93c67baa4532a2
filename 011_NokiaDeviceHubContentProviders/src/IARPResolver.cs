/*
 * Contract that maps an IP address string to a result string and can be reset.
 */
using Nokia_DeviceHub_AddressResolver;

namespace Nokia.DeviceHub.ContentProviders
{
    public interface IARPResolver
    {
        string Resolve(string myIPAddress);
        void Reset();
    }
}
