/*
 * Discovery contract that adds a separate NewDeviceDiscovered event to the inherited ones.
 */
namespace Nokia.DeviceHub.ContentProviders
{
    public interface INewDeviceDiscoverer : IDeviceDiscovery
    {
        event DeviceDiscoveredEventHandler NewDeviceDiscovered;
    }
}
