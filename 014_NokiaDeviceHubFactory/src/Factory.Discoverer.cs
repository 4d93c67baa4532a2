using System.Collections.Generic;
using Nokia.DeviceHub.ContentProviders;
using Nokia.DeviceHub.ContentProviders.Implementation;
using Nokia.DeviceHub.Discovery.Common.Implementation;
using Nokia_DeviceHub_AddressResolver;

namespace Nokia.DeviceHub.Factory
{
    public partial class Factory
    {
        /// <summary>
        /// Builds, on first request, the discovery of new devices over the UPnP, WS and Bluetooth
        /// discoverers (fast and slow modes), and the discovery control that starts and stops it as the
        /// radio and the network come and go.
        /// </summary>
        public INewDeviceDiscoverer Discoverer()
        {
            if (discoverer == null)
            {
                IDeviceManager manager = DeviceManager();
                var updater = new DeviceUpdater(manager.Devices, manager.NearbyDevices);
                var modes = new List<DiscoveryMode>()
                {
                    new DiscoveryModeFast(DISCOVERER_SWITCH_DELAY, FAST_DISCOVERY_MAX_DELAY, FAST_DISCOVERY_INCREASE_AMOUNT),
                    new DiscoveryModeSlow(DISCOVERER_SWITCH_DELAY, SLOW_DISCOVERY_DELAY, DISCOVERY_DELAY_IN_STARTUP, SLOW_DISCOVERY_AFTER_AMOUNT_OF_ROUNDS)
                };
                var deviceDiscoverer = new DeviceDiscoverer(GetDebugLogger(), BuildDiscoverers(), modes, new DHTimer(), updater, DISCOVERY_START_INDEX);
                discoverer = new NewDevicesDiscoverer(GetSmartDispatcher(), deviceDiscoverer, updater, new ARPResolver(new MacAddressResolver()));
                discoveryControl = new DiscoveryControl(deviceDiscoverer, DeviceHubService().BluetoothService, ChannelListener(), NetworkMonitor(), GetDebugLogger());
            }
            return discoverer;
        }
    }
}
