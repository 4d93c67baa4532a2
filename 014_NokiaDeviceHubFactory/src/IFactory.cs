using System;
using Microsoft.Phone.Shell;
using Nokia.DeviceHub.AppBLEDevices;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Common.Analytics;
using Nokia.DeviceHub.ContentProviders;
using Nokia.DeviceHub.Discovery;
using Nokia.DeviceHub.Discovery.Bluetooth;
using Nokia.DeviceHub.Discovery.Common;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Service;
using Nokia.DeviceHub.Service.Updater;
using Nokia.DeviceHub.Utils;
using Nokia.DeviceHub.Wrappers;
using Nokia_DeviceHub_BluetoothRegistryManager;
using Nokia_DeviceHub_ServiceWinPRT;

namespace Nokia.DeviceHub.Factory
{
    /// <summary>
    /// In Factory, most members build their part on the first call and return that same instance
    /// afterwards. ApplicationBar() is the exception and returns a new one each time.
    /// </summary>
    public interface IFactory : IDisposable
    {
        /// <summary>
        /// A component to discover new devices.
        /// </summary>
        INewDeviceDiscoverer Discoverer();

        /// <summary>
        /// A component to manage devices.
        /// </summary>
        IDeviceManager DeviceManager();

        /// <summary>
        /// A component to manage applications.
        /// </summary>
        IApplicationManager ApplicationManager();

        /// <summary>
        /// A device availability monitor holding devices meant for <code>My device</code> list.
        /// </summary>
        IDeviceAvailabilityMonitor DeviceAvailabilityMonitor();

        /// <summary>
        /// A device availability monitor holding devices meant for <code>Bump to add device</code> list.
        /// </summary>
        IDeviceAvailabilityMonitor NearbyDeviceAvailabilityMonitor();

        /// <summary>
        /// A component to launch device pages.
        /// </summary>
        IDevicePageLauncher DevicePageLauncher();

        /// <summary>
        /// A component to access windows phone registry.
        /// </summary>
        IRegistryManager RegistryManager();

        /// <summary>
        /// A component to check if chanel discovery is supported.
        /// </summary>
        IChannelListener ChannelListener();

        /// <summary>
        /// Provides component for sending analytics about events.
        /// </summary>
        IDeviceHubAnalyticsAdmin Analytics();

        INPSFeedbackLauncher NPSFeedbackLauncher();
        INetworkMonitor NetworkMonitor();
        IDiscoveryControl DiscoveryControl();
        IBluetoothConnectionManager BluetoothConnectionManager();
        IAppSWNotificationLauncher AppNotificationLauncher();
        IApplicationBar ApplicationBar();
        /// <summary>
        /// In Factory, this, GetPropertyService and DeviceHubService all return one shared service
        /// object.
        /// </summary>
        IBluetoothDevicePairing BluetoothDevicePairing();
        IDeviceProperties GetPropertyService();
        IDeviceHubService DeviceHubService();
        IDataStorage DataStorage();
        IUpdateManager UpdateManager();
        ILastSeenInfoUpdater LastSeenInfoUpdater();
        IPeerFinder PeerFinder();
        IDeviceConfigurationProvider DeviceConfigurationProvider();
        /// <summary>
        /// In Factory, getting the resetter also builds the device manager and its availability
        /// monitors.
        /// </summary>
        IDeviceResetter DeviceResetter();
        IBackingObjectCreator BackingObjectCreator();
        /// <summary>
        /// In Factory, this is the same store the availability monitors are built with.
        /// </summary>
        IBackingObjectStore BackingObjectStore();
        ShellTileManager ShellTileManager();
        IUpdateTileHelper UpdateTileHelper();
    }
}
