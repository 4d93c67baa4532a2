/*
 * Builds a BluetoothDiscoverer wired to concrete parts: the service's discovery helper supplies
 * the events, and a registry manager, a device builder with its type detector, a clock, a timer
 * and a debug logger supply the rest.
 */
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Discovery.Common;
using Nokia.DeviceHub.Discovery.Common.Implementation;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.Implementation;
using Nokia.DeviceHub.Service.Implementation;
using Nokia_DeviceHub_BluetoothRegistryManager;

namespace Nokia.DeviceHub.Discovery.Bluetooth.Implementation
{
    public class BluetoothDiscoveryFactory
    {
        /// <summary>
        /// Each call creates a new discoverer with its own tracked list and timer.
        /// </summary>
        public IDiscoverer BuildDiscoverer(DeviceHubService service)
        {
            return new BluetoothDiscoverer(
                new DebugLogger(),
                service.DiscoveryHelper,
                new WindowsPhoneRuntimeComponent(),
                new BluetoothDeviceBuilder(new BluetoothDeviceTypeDetector()),
                new DHDateTime(),
                new DHTimer()
                );
        }
    }
}
