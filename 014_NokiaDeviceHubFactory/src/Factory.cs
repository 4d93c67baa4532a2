/*
 * Builds and hands out the device hub's components. Most of them are created on first request and
 * cached in a field, so later callers share one instance. The getters call one another to assemble
 * the dependency graph. For example, DeviceManager() pulls in the dispatcher, backing-object
 * store, Bluetooth sync, service, registry and tile manager, and then creates the two availability
 * monitors that read its device lists. The constructor builds a few parts eagerly: the peer
 * finder, data storage, page launcher and WinPRT info provider. Dispose releases a set of the
 * cached components once.
 */
using System;
using System.Collections.Generic;
using Nokia.DeviceHub.AppBLEDevices;
using Nokia.DeviceHub.ContentProviders;
using Nokia.DeviceHub.ContentProviders.Implementation;
using Nokia.DeviceHub.Discovery;
using Nokia.DeviceHub.Discovery.Bluetooth;
using Nokia.DeviceHub.Discovery.Bluetooth.Implementation;
using Nokia.DeviceHub.Discovery.Common.Implementation;
using Nokia.DeviceHub.Discovery.Common;
using Nokia.DeviceHub.Discovery.UPnP.Implementation;
using Nokia.DeviceHub.Discovery.Ws.Implementation;
using Nokia.DeviceHub.Service;
using Nokia.DeviceHub.Service.Implementation;
using Nokia.DeviceHub.Service.Updater;
using Nokia.DeviceHub.Utils;
using Nokia.DeviceHub.Wrappers;
using Nokia.DeviceHub.Common.Analytics;
using Nokia.DeviceHub.Common;
using Microsoft.Phone.Shell;
using Nokia.DeviceHub.Models;
using Nokia_DeviceHub_BluetoothRegistryManager;
using System.Net;
using Nokia_DeviceHub_ServiceWinPRT;
using Nokia.DeviceHub.Models.Implementation;
using System.Windows.Threading;


namespace Nokia.DeviceHub.Factory
{
    public partial class Factory : IFactory
    {
        /// <summary>
        /// Passed, together with dataStorage, to the device manager as its storage locator.
        /// </summary>
        private const string DEVICE_DATA_STORAGE_LOCATOR = "device_hub_my_devices_list.xml";
        private const string APPS_DATA_STORAGE_LOCATOR = "device_hub_my_apps_list.xml";
        private const int DISCOVERY_START_INDEX = 0;
        /// <summary>
        /// Passed as a count to both list trackers built in the availability monitor getters.
        /// </summary>
        private const int DEVICE_NOT_DISCOVERED_AMOUNT_UNTIL_REMOVED = 3;
        /// <summary>
        /// These timing constants are passed unchanged to the mode objects in GetDiscoveryModes.
        /// SLOW_DISCOVERY_DELAY (30 * 1000 = 30000) is also reused as the web client's third
        /// argument in ApplicationManager().
        /// </summary>
        private const int DISCOVERER_SWITCH_DELAY = 200;
        private const int SLOW_DISCOVERY_DELAY = 30 * 1000;
        private const int SLOW_DISCOVERY_AFTER_AMOUNT_OF_ROUNDS = 9;
        private const int FAST_DISCOVERY_MAX_DELAY = 10 * 1000;
        private const int FAST_DISCOVERY_INCREASE_AMOUNT = 1 * 1000;
        private const int DISCOVERY_DELAY_IN_STARTUP = 5 * 1000;
        /// <summary>
        /// Set by Dispose(bool) after its first run, so a second Dispose call releases nothing.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Cached instances behind the lazy getters below. Each stays null until its getter first
        /// runs, except those the constructor fills.
        /// </summary>
        private IDataStorage dataStorage = null;
        private IDeviceManager deviceManager = null;
        private INewDeviceDiscoverer discoverer = null;
        private DeviceAvailabilityMonitor deviceMonitor;
        private NearbyDeviceAvailabilityMonitor nearbyDevicesMonitor;
        private IBluetoothRegistry bluetoothRegistry = null;
        private Guid clientGuid;
        private INavigationService navigationService;
        private IDevicePageLauncher devicePageLauncher = null;
        private DeviceStatusListener channelListener = null;
        private IDeviceHubAnalyticsAdmin deviceHubAnalytics = null;
        /// <summary>
        /// The list trackers in the monitor getters read this field directly, so
        /// GetSmartDispatcher() must have set it before they are built.
        /// </summary>
        private ISmartDispatcher dispatcher = null;
        private DebugLogger debugLogger;
        private string appVersion;
        private IApplicationManager appManager;
        private INPSFeedbackLauncher npsLauncher;
        private IBluetoothDeviceSync bluetoothDeviceSync;
        private INetworkMonitor networkMonitor;
        private IDiscoveryControl discoveryControl;
        private WinPrtInfoProvider winPrtInfoProvider = null;
        private BluetoothConnectionManager bluetoothConnectionManager;
        private IAppSWNotificationLauncher appNotificationLauncher = null;
        /// <summary>
        /// The shared service instance. UpdateManager() and BuildBtDiscoverer read this field
        /// directly rather than through DeviceHubService().
        /// </summary>
        private DeviceHubService service = null;
        private IRegistryManager registryManager = null;
        private UpdateManager updateManager = null;
        private ILastSeenInfoUpdater lastSeenUpdater = null;
        private ReverseGeocoder reverseGeocoder = null;
        private IPeerFinder peerFinder = null;
        private IDeviceConfigurationProvider deviceConfigProvider = null;
        private NearbyBluetoothTracker nearbyBluetoothTracker = null;
        private IBluetoothRegistryManager bluetoothRegManager = null;
        private IBluetoothDeviceTypeDetector typeDetector = null;
        private IDeviceResetter deviceResetter = null;
        private ShellTileManager shellTileManager = null;
        private BackingObjectCreator backingObjectCreator = null;
        private DeviceBackingObjectStore backingObjectStore = null;
        private IUpdateTileHelper updateTileHelper;
        private IAppState _appState;
        private MyrskyBLEOperation _myrskyBleOperation;

        /// <summary>
        /// Internal, so outside callers obtain instances through FactoryBase.GetFactory. The order
        /// of assignments matters. _appState, appVersion and peerFinder must be set before the page
        /// launcher line, because that line calls DeviceHubService(), which passes peerFinder and
        /// _appState to the service factory. It also calls Analytics(), which passes appVersion.
        /// </summary>
        internal Factory(Guid inClientGuid, INavigationService inNavigationService, string inAppVersion, IAppState appState)
        {
            _appState = appState;

            appVersion = inAppVersion;
            peerFinder = new DHPeerFinder();
            navigationService = inNavigationService;
            devicePageLauncher = new DevicePageLauncher(navigationService, new DHLauncher(DeviceHubService()), Analytics());
            clientGuid = inClientGuid;
            // Built eagerly. DataStorage() only returns this field, and both the device and the
            // application managers receive it.
            dataStorage = BuildDataStorage();
            // Created eagerly for ApplicationManager(), which hands it to both the download
            // parameters and the manager itself.
            winPrtInfoProvider = new WinPrtInfoProvider();
        }

        public IBackingObjectCreator BackingObjectCreator()
        {
            // Lazy-create pattern used by most getters here: no instance exists until the first
            // call, and every later call returns the same cached object.
            if (backingObjectCreator == null)
            {
                // The creator receives the factory-wide dispatcher.
                backingObjectCreator = new BackingObjectCreator(
                    GetSmartDispatcher(),
                    new BLEDeviceTypeDetectorProvider());
            }
            return backingObjectCreator;
        }

        public IBackingObjectStore BackingObjectStore()
        {
            // Returns the same store instance that the device manager and both availability
            // monitors receive.
            return GetDeviceBackingObjectStore();
        }

        public IUpdateManager UpdateManager()
        {
            if (updateManager == null)
            {
                // Ensures the service field is set before the next line passes it directly.
                // Dispose sets that field back to null, so it can be empty here.
                DeviceHubService();
                updateManager = new Nokia.DeviceHub.Service.Updater.Factory().GetManager(service, clientGuid);
            }
            return updateManager;
        }

        public IPeerFinder PeerFinder()
        {
            // Created in the constructor, so this getter never builds anything. The same finder
            // goes to the service, the Bluetooth sync and the backing-object store.
            return peerFinder;
        }

        public IDeviceConfigurationProvider DeviceConfigurationProvider()
        {
            if (deviceConfigProvider == null)
            {
                deviceConfigProvider = new DeviceConfigurationProvider();
            }
            return deviceConfigProvider;
        }

        public IAppSWNotificationLauncher AppNotificationLauncher()
        {
            if (appNotificationLauncher == null)
            {
                appNotificationLauncher = new AppSWNotificationLauncher();
            }
            return appNotificationLauncher;
        }

        public IApplicationBar ApplicationBar()
        {
            // Not cached: each call returns a new application bar.
            return new ApplicationBar();
        }

        public IDiscoveryControl DiscoveryControl()
        {
            // Returns the field as it stands, with no lazy creation.
            return discoveryControl;
        }

        public IBluetoothDevicePairing BluetoothDevicePairing()
        {
            // One service object serves as the pairing component, the property service and the hub
            // service, so all three getters return the same instance.
            return DeviceHubService();
        }

        public IDeviceProperties GetPropertyService()
        {
            return DeviceHubService();
        }

        public IUpdateTileHelper UpdateTileHelper()
        {
            if (updateTileHelper == null)
            {
                updateTileHelper = new UpdateTileHelper(GetShellTileManager());
            }
            return updateTileHelper;
        }

        public IDeviceHubService DeviceHubService()
        {
            if (service == null)
            {
                // Building the service needs peerFinder and _appState. The constructor sets both
                // before it first reaches this line.
                service = new Nokia.DeviceHub.Service.Factory().BuildService(peerFinder, _appState);
            }
            return service;
        }

        public NearbyBluetoothTracker NearbyBluetoothTracker()
        {
            if (nearbyBluetoothTracker == null)
            {
                nearbyBluetoothTracker = new NearbyBluetoothTracker();
            }

            return nearbyBluetoothTracker;
        }

        public IDeviceManager DeviceManager()
        {
            if (deviceManager == null)
            {
                // Arguments are evaluated left to right, so any missing dependency is created in
                // argument order. For example, GetBluetoothDeviceSync() runs first and therefore
                // also builds the Bluetooth registry, the shell tile manager and the registry
                // manager.
                deviceManager = new Nokia.DeviceHub.ContentProviders.Implementation.DeviceManager(
                    dataStorage,
                    DEVICE_DATA_STORAGE_LOCATOR,
                    GetBluetoothDeviceSync(),
                    BackingObjectStore(),
                    GetSmartDispatcher(),
                    GetPropertyService(),
                    DeviceHubService(),
                    LastSeenInfoUpdater(),
                    DeviceConfigurationProvider(),
                    RegistryManager(),
                    BTRegManager(),
                    BTTypeDetector(),
                    NearbyBluetoothTracker());

                // Must run after deviceManager is assigned. The first call of each monitor getter
                // reads deviceManager.Devices or NearbyDevices for its list tracker, and would
                // dereference a null deviceManager otherwise.
                DeviceAvailabilityMonitor();
                NearbyDeviceAvailabilityMonitor();
                // Points each monitor at the manager's matching list: Devices for the my-devices
                // monitor and NearbyDevices for the nearby monitor.
                deviceMonitor.Devices = deviceManager.Devices;
                nearbyDevicesMonitor.Devices = deviceManager.NearbyDevices;
            }    
            return deviceManager;
        }

        public IApplicationManager ApplicationManager()
        {
            if (appManager == null)
            {
                // Builds the whole application pipeline in one expression. An XML parser with
                // rule-set and device-type parsers feeds the collection downloader, and
                // AHBEDownloader wraps that downloader. The manager also receives the shared
                // dataStorage, winPrtInfoProvider, a capability matcher and an installation
                // manager built with Analytics().
                appManager = new Nokia.DeviceHub.ContentProviders.Implementation.ApplicationManager(
                    new AHBEDownloader(
                        new MarketplaceCollectionDownloader(
                            new MarketplaceCollectionXmlParser(
                                new RuleSetParser(),
                                new DeviceTypesParser()),
                            new DHWebClient(
                                new WebClient(),
                                new DHTimer(),
                                SLOW_DISCOVERY_DELAY),
                            dataStorage,
                            new AHDownloadParameters(
                                winPrtInfoProvider)),
                        new DevNullLogger()),
                    dataStorage,
                    winPrtInfoProvider,
                    new CapabilityMatcher(),
                    new DHInstallationManager(
                        Analytics()),
                    new DevNullLogger(),
                    new DHTimer());
            }
            return appManager;
        }

        public IDataStorage DataStorage()
        {
            return dataStorage;
        }

        public INetworkMonitor NetworkMonitor()
        {
            if (networkMonitor == null)
            {
                networkMonitor = new NetworkMonitor(new DevNullLogger());
            }
            return networkMonitor;
        }

        public IDeviceAvailabilityMonitor DeviceAvailabilityMonitor()
        {
            // The field is typed DeviceAvailabilityMonitor but holds a
            // MyDevicesAvailabilityMonitor. GetSmartDispatcher() is evaluated before the nested
            // tracker reads the dispatcher field, so the tracker gets a filled dispatcher. A first
            // call needs deviceManager already assigned.
            if (deviceMonitor == null)
            {
                deviceMonitor = new MyDevicesAvailabilityMonitor(
                    new DevNullLogger(),
                    GetSmartDispatcher(),
                    new MyDevicesListTracker(
                        new DevNullLogger(),
                        dispatcher,
                        DEVICE_NOT_DISCOVERED_AMOUNT_UNTIL_REMOVED,
                        deviceManager.Devices),
                    GetDeviceBackingObjectStore());
            }
            return deviceMonitor;
        }

        public IDeviceAvailabilityMonitor NearbyDeviceAvailabilityMonitor()
        {
            // Same construction as DeviceAvailabilityMonitor(), but with a NearbyListTracker over
            // deviceManager.NearbyDevices. The same dispatcher and deviceManager ordering rules
            // apply.
            if (nearbyDevicesMonitor == null)
            {
                nearbyDevicesMonitor = new NearbyDeviceAvailabilityMonitor(
                    new DevNullLogger(),
                    GetSmartDispatcher(),
                    new NearbyListTracker(
                        new DevNullLogger(),
                        dispatcher,
                        DEVICE_NOT_DISCOVERED_AMOUNT_UNTIL_REMOVED,
                        deviceManager.NearbyDevices),
                    GetDeviceBackingObjectStore());
            }
            return nearbyDevicesMonitor;
        }

        public IDevicePageLauncher DevicePageLauncher()
        {
            return devicePageLauncher;
        }

        public IRegistryManager RegistryManager()
        {
            if (registryManager == null)
            {
                registryManager = new RegistryManager();
            }
            return registryManager;
        }

        public IBluetoothRegistryManager BTRegManager()
        {
            if (bluetoothRegManager == null)
            {
                // Cached WinPRT component used as the Bluetooth registry manager.
                // GetBluetoothRegistry builds a separate instance of the same type.
                bluetoothRegManager = new WindowsPhoneRuntimeComponent();
            }
            return bluetoothRegManager;
        }

        public IBluetoothDeviceTypeDetector BTTypeDetector()
        {
            if (typeDetector == null)
            {
                typeDetector = new BluetoothDeviceTypeDetector();
            }
            return typeDetector;
        }

        public ILastSeenInfoUpdater LastSeenInfoUpdater()
        {
            if (lastSeenUpdater == null)
            {
                // Shares the cached reverse geocoder, which Dispose later releases.
                lastSeenUpdater = new LastSeenInfoUpdater(GetReverseGeocoder(), new LastFoundAtPropParser());
            }
            return lastSeenUpdater;
        }

        public void Dispose()
        {
            // Passes true so that the managed fields are released, then tells the GC that no
            // finalizer run is needed for this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public IChannelListener ChannelListener()
        {
            if (channelListener == null)
            {
                // Wraps the WS and UPnP channel listeners, in that order, into one
                // DeviceStatusListener. Both discovery factories are used only for this
                // construction.
                WsDiscoveryFactory wsFactory = new WsDiscoveryFactory();
                UPnPDiscoveryFactory upnpFactory = new UPnPDiscoveryFactory();
                channelListener = new DeviceStatusListener(
                    new List<IChannelListener>() { wsFactory.BuildWsChannelListener(), upnpFactory.BuildUPnPChannelListener() });
            }
            return channelListener;
        }

        public IDeviceHubAnalyticsAdmin Analytics()
        {
            if (deviceHubAnalytics == null)
            {
                // Built with appVersion, which the constructor sets before the first call reaches
                // here.
                deviceHubAnalytics = new DeviceHubAnalyticsRelease(appVersion);
            }
            return deviceHubAnalytics;
        }

        public INPSFeedbackLauncher NPSFeedbackLauncher()
        {
            if (npsLauncher == null)
            {
                // Uses the production environment and its own DHLauncher around the shared
                // service, separate from the launcher held by devicePageLauncher.
                npsLauncher = new NPSFeedbackLauncher(NPSEnvironment.PROD, new DHLauncher(DeviceHubService()));
            }
            return npsLauncher;
        }

        public IBluetoothConnectionManager BluetoothConnectionManager()
        {
            if (bluetoothConnectionManager == null)
            {
                bluetoothConnectionManager = new BluetoothConnectionManager();
            }

            return bluetoothConnectionManager;
        }

        public IDeviceResetter DeviceResetter()
        {
            if (deviceResetter == null)
            {
                // Asking for DeviceManager() here builds the full device-manager graph, including
                // both availability monitors, if it does not exist yet.
                deviceResetter = new DeviceResetter(
                   DeviceHubService(),
                    DeviceManager(),
                    DeviceConfigurationProvider(),
                    GetShellTileManager(),
                    new DHThread());
            }
            return deviceResetter;
        }

        public ShellTileManager ShellTileManager()
        {
            // Returns the one tile manager shared with UpdateTileHelper, the Bluetooth sync and
            // the device resetter.
            return GetShellTileManager();
        }

        /// <summary>
        /// The body runs once. Each released field is set to null, so a lazy getter called
        /// afterwards builds a fresh instance instead of returning the disposed one.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!disposed)
            {
                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                if (disposing)
                {

                    if (discoverer != null)
                    {
                        discoverer.Dispose();
                        discoverer = null;
                    }

                    // The interface is cast to the concrete RegistryManager to reach Dispose.
                    // RegistryManager() creates that type.
                    if (registryManager != null)
                    {
                        ((RegistryManager)registryManager).Dispose();
                        registryManager = null;
                    }

                    if (backingObjectStore != null)
                    {
                        backingObjectStore.Dispose();
                        backingObjectStore = null;
                    }

                    if (reverseGeocoder != null)
                    {
                        reverseGeocoder.Dispose();
                        reverseGeocoder = null;
                    }

                    if (service != null)
                    {
                        service.Dispose();
                        service = null;
                    }

                    if (_myrskyBleOperation != null)
                    {
                        _myrskyBleOperation.Dispose();
                        _myrskyBleOperation = null;
                    }
                }

                // Set even when disposing is false, and after that a later Dispose() releases
                // nothing.
                disposed = true;
            }
        }

        /// <summary>
        /// Lists the slow mode first and the fast mode second. Both share the switch delay of 200.
        /// Slow also takes 30000, 5000 and 9 rounds, and fast takes 10000 and 1000.
        /// </summary>
        private IList<DiscoveryMode> GetDiscoveryModes()
        {
            List<DiscoveryMode> modes = new List<DiscoveryMode>();
            modes.Add(new DiscoveryModeSlow(DISCOVERER_SWITCH_DELAY, SLOW_DISCOVERY_DELAY, DISCOVERY_DELAY_IN_STARTUP, SLOW_DISCOVERY_AFTER_AMOUNT_OF_ROUNDS));
            modes.Add(new DiscoveryModeFast(DISCOVERER_SWITCH_DELAY, FAST_DISCOVERY_MAX_DELAY, FAST_DISCOVERY_INCREASE_AMOUNT));
            return modes;
        }

        private IBluetoothDeviceSync GetBluetoothDeviceSync()
        {
            if (bluetoothDeviceSync == null)
            {
                // Uses a new BluetoothDeviceTypeDetector rather than the cached one from
                // BTTypeDetector(). It also uses the shared tile manager, which in turn pulls in
                // RegistryManager().
                bluetoothDeviceSync = new BluetoothDeviceSync(
                    peerFinder,
                    new PeerToBluetoothConverter(GetBluetoothRegistry()),
                    new BluetoothDeviceBuilder(new BluetoothDeviceTypeDetector()),
                    GetShellTileManager());
            }
            return bluetoothDeviceSync;
        }

        private DeviceBackingObjectStore GetDeviceBackingObjectStore()
        {
            if (backingObjectStore == null)
            {
                // Needs the peer finder from the constructor and the cached backing-object
                // creator. Dispose releases this store.
                backingObjectStore = new DeviceBackingObjectStore(
                    PeerFinder(),
                    BackingObjectCreator(),
                    new DHTaskDelayer());
            }
            return backingObjectStore;
        }

        private IBluetoothRegistry GetBluetoothRegistry()
        {
            if (bluetoothRegistry == null)
            {
                // Combines a fresh WinPRT component with an address converter. This component is
                // not the one BTRegManager() caches.
                bluetoothRegistry = new BluetoothRegistryHelper(
                    new WindowsPhoneRuntimeComponent(),
                    new BluetoothAddressConverter());
            }
            return bluetoothRegistry;
        }

        private List<IDiscoverer> BuildDiscoverers()
        {
            // Discoverers are listed in the order UPnP, WS, then Bluetooth.
            List<IDiscoverer> discoverers = new List<IDiscoverer>();
            discoverers.Add(BuildUPnPDiscoverer());
            discoverers.Add(BuildWsDiscoverer());
            discoverers.Add(BuildBtDiscoverer());
            return discoverers;
        }

        private IDiscoverer BuildWsDiscoverer()
        {
            WsDiscoveryFactory factory = new WsDiscoveryFactory();
            return factory.BuildDiscoverer(clientGuid);
        }

        private IDiscoverer BuildUPnPDiscoverer()
        {
            UPnPDiscoveryFactory factory = new UPnPDiscoveryFactory();
            return factory.BuildDiscoverer();
        }

        private IDiscoverer BuildBtDiscoverer()
        {
            BluetoothDiscoveryFactory factory = new BluetoothDiscoveryFactory();
            // Reads the service field directly. The constructor already filled it through the
            // DeviceHubService() call for the page launcher.
            return factory.BuildDiscoverer(service);
        }

        private IDataStorage BuildDataStorage()
        {
            Nokia.DeviceHub.ContentProviders.Implementation.Factory factory = new Nokia.DeviceHub.ContentProviders.Implementation.Factory();
            // Called from the constructor. The XML storage built here is the single instance
            // shared by the device and application managers.
            return factory.BuildXmlDataStorage();
        }

        private ISmartDispatcher GetSmartDispatcher()
        {
            if (dispatcher == null)
            {
                // One dispatcher is shared by the backing-object creator, the device manager, both
                // monitors, their list trackers and the reverse geocoder.
                dispatcher = new SmartDispatcher();
            }
            return dispatcher;
        }

        private ILogger GetDebugLogger()
        {
            if (debugLogger == null)
            {
                debugLogger = new DebugLogger();
            }
            return debugLogger;
        }

        private IReverseGeocoder GetReverseGeocoder()
        {
            if (reverseGeocoder == null)
            {
                reverseGeocoder = new ReverseGeocoder(GetSmartDispatcher());
            }
            return reverseGeocoder;
        }

        private ShellTileManager GetShellTileManager()
        {
            if (shellTileManager == null)
            {
                // The tile manager depends on RegistryManager(), so the first request for tiles
                // also creates the registry manager that Dispose later releases.
                shellTileManager = new ShellTileManager(
                    new DHShellTileService(),
                    new UriHelper(),
                    new DeviceTileIcons(),
                    RegistryManager());
            }
            return shellTileManager;
        }
    }
}
