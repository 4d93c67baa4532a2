/*
 * Runs the device details page for one selected device. OnNavigatedTo picks the device to show:
 * either the content service's current selection or a device whose capability endpoint contains a
 * MAC address passed in toast launch parameters. It then builds the page from that device's
 * configuration through the UI handler, fills the installed and not-installed compatible app lists
 * and subscribes to device, app manager, Bluetooth and image download events. Most handlers run
 * their work on the page dispatcher, re-raise bound properties and rebuild the application bar.
 * OnNavigatedFrom removes those subscriptions and bumps a visit counter, so each page entry must
 * be paired with an exit.
 */
namespace Nokia.DeviceHub.ViewModels
{
    using Common;
    using Common.Analytics;
    using ContentProviders;
    using ContentProviders.DeviceProperties;
    using Factory;
    using Microsoft.Phone.Shell;
    using Models;
    using Models.AccessWrappers;
    using Models.Implementation;
    using Nokia.DeviceHub.Service;
    using Service.Implementation;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Device.Location;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Navigation;
    using Utils;
    using WirelessChargingPlate.Models;
    using Wrappers;
    using System.Threading.Tasks;
    using L10n.Resx;

    /// <summary>
    /// User interface logic for device details view
    /// </summary>
    public class DeviceDetailsViewModel : PairingConnectingViewModel
    {
        #region Constants

        /// <summary>
        /// Factory default hard reset menu item position in app bar menu.
        /// </summary>
        private const int RESET_ITEM_INDEX = 2;
        /// <summary>
        /// Upper bound on the time, in milliseconds, that AutolaunchDefaultApp polls the service
        /// version. With the 50 ms step below, the loop breaks once the total passes 1000, which is
        /// after 21 sleeps, about 1050 ms.
        /// </summary>
        private const int MAX_WAIT_SERVICE_START = 1000;
        /// <summary>
        /// Milliseconds slept between service version polls. The same amount is added to the
        /// running total on each pass.
        /// </summary>
        private const int SERVICE_WAIT_SLEEP_DURATION = 50;

        #endregion

        #region Member Objects

        //When tilelaunch happens from start screen it creates a new backstack entry and opening Nokia devicehub again from back stack in device details page will create a issue. So we are flagging this.
        private bool isTileLaunched;
        /// <summary>
        /// Hides the base member of the same name. It stays at its default until
        /// SetDeviceDetailsPage finds a configuration and sets it to Visible.
        /// </summary>
        private Visibility showsDeviceIcon;
        private PageUtils pageUtils;
        private IApplicationManager appManager;
        private IDeviceManager deviceManager;
        private IDeviceRack contentService;

        /// <summary>
        /// Backing field for Device. The Device setter replaces currentDeviceGearWrapper whenever
        /// this changes, so the two describe the same device.
        /// </summary>
        private IDevice currentDevice;
        /// <summary>
        /// Gear view of currentDevice, used for capability lookups and app bar decisions. It is
        /// null only while the Device setter has never accepted a changed value.
        /// SetDeviceDetailsPage relies on that to detect a toast launch that has no device yet.
        /// </summary>
        private GearAccessory currentDeviceGearWrapper;
        private IMarketplaceLauncher marketplaceLauncher;
        private IUriHelper uriHelper;
        private IDeviceHubAnalytics analytics;
        private ShellTileManager shellTileManager;
        private IApplicationBarMenuItem resetMenuItem;
        private IApplicationBarMenuItem helpMenuItem;
        private IApplicationBarMenuItem disAndConnectMenuItem;
        private IApplicationBarMenuItem removeMenuItem;
        /// <summary>
        /// Reset on each page visit. Its IsDownloading flag is one of the three inputs to
        /// IsProgressBarVisible.
        /// </summary>
        private IImageDownloadStatus imageDownloadStatus;
        /// <summary>
        /// Only pivot 0 shows the application bar (see SetApplicationBarVisibilityBasedOnPivot).
        /// </summary>
        private int selectedPivotItemIndex;
        /// <summary>
        /// The overview and app pivots start visible. SetDeviceDetailsPage overwrites both from the
        /// device configuration once one is found.
        /// </summary>
        private bool isOverviewPivotVisible = true;
        private bool isAppPivotVisible = true;
        private bool isSettingsPivotVisible;
        private IExploremapsShowPlaceTask hereMapsShowPlaceTask;
        private IWebBrowserTask webBrowserTask;
        private L10nStringBuilder stringBuilder;

        private IDeviceHubService service;
        private Nokia.DeviceHub.Views.Utils.IDeviceDetailsUIHandler uiHandler;
        private AppSWNotifications appNotifications;
        private IDeviceConfigurationProvider deviceConfigurationProvider;
        private IAppTerminator appTerminator;
        /// <summary>
        /// Set when a default app must be auto-launched but the installed app list is still empty.
        /// InstalledApplicationsChanged then retries the launch once and clears the flag.
        /// </summary>
        private bool waitForInstalledApps;
        /// <summary>
        /// True after this page started another app. While it is true, OnNavigatedTo keeps the root
        /// frame and app bar hidden, and OnNavigatedFrom terminates the application.
        /// </summary>
        private bool launchedApp;
        private IDeviceResetter deviceResetter;
        //The flag is to determine whether the device collection chagned event from the device manager collection is registered or not in OnNavigatedFrom method
        private bool devicesCollectionChangedSubscribed;
        //Counts page entries and exits, so work resumed after an await can tell whether the page was left meanwhile
        private int navigationCount;

        private ILauncher launcher;
        private bool isRootFrameVisible;
        /// <summary>
        /// Both stay empty unless a toast launch supplied them. A non-empty toastDevGearType makes
        /// GetCurrentDeviceConfig look up the configuration by this type instead of by the device.
        /// </summary>
        private string toastDevMacAddress = string.Empty;
        private string toastDevGearType = string.Empty;
        private bool isGetAppUIVisible;
        private INotificationDeviceProvider notificationDeviceProvider;
        private IUpdateTileHelper updateTileHelper;

        /// <summary>
        /// Set once a paired gear device reports the DeviceType value checked in
        /// DevicePropertyChanged. From then on, DevicePropertyChanged ignores every event; nothing
        /// in this class resets it.
        /// </summary>
        private bool _isMyrskyDetected = false;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the DeviceDetailsViewModel class.
        /// </summary>
        /// <param name="utils">page utils</param>
        public DeviceDetailsViewModel(ILogger logger, PageUtils utils, IDeviceHubService inService, IDeviceManager inDeviceManager, IApplicationManager inAppManager, IDeviceRack inContentService, Nokia.DeviceHub.Views.Utils.IDeviceDetailsUIHandler inUIHandler, IDeviceHubAnalytics inAnalytics, PinCodeEntryControlViewModel inPinCodeEntryControlViewModel, IBluetoothConnection inBluetoothConnectionHelper, IBluetoothDevicePairing inBluetoothDevicePairing, IBluetoothPairingNotifications inBluetoothPairingNotifications, ShellTileManager inShellTileMgr, IMarketplaceLauncher inMarketplaceLauncher, IUriHelper inUriHelper, IApplicationBarIconButton pinButton, IApplicationBarMenuItem inDisAndConnectMenuItem, IApplicationBarMenuItem inRenameMenuItem, IApplicationBarMenuItem inResetMenuItem, IApplicationBarMenuItem inRemoveMenuItem, IApplicationBarMenuItem inHelpMenuItem, IImageDownloadStatus inImageDownloadStatus, IExploremapsShowPlaceTask inMapsShowPlaceTask, IWebBrowserTask inWebBrowserTask, L10nStringBuilder inStringBuilder, AppSWNotifications inAppNotifications, IDeviceConfigurationProvider inDeviceConfigurationProvider, IAppTerminator inAppTerminator, ILauncher inLauncher, IDeviceResetter inDeviceResetter, IUpdateTileHelper inUpdateTileHelper, INotificationDeviceProvider inNotificationDeviceProvider)
            : base(logger, utils, inPinCodeEntryControlViewModel, inBluetoothConnectionHelper, inBluetoothDevicePairing, inBluetoothPairingNotifications)
        {
            // All fields are stored before SetupApplicationBar runs, because it attaches the
            // connect/disconnect handler through this.disAndConnectMenuItem. Its click lambdas
            // read the other fields only when a user taps them.
            this.imageDownloadStatus = inImageDownloadStatus;
            this.disAndConnectMenuItem = inDisAndConnectMenuItem;
            this.resetMenuItem = inResetMenuItem;
            this.helpMenuItem = inHelpMenuItem;
            this.removeMenuItem = inRemoveMenuItem;
            this.shellTileManager = inShellTileMgr;
            this.analytics = inAnalytics;
            this.uiHandler = inUIHandler;

            this.deviceManager = inDeviceManager;
            this.appManager = inAppManager;
            this.contentService = inContentService;
            this.pageUtils = utils;
            this.marketplaceLauncher = inMarketplaceLauncher;
            this.uriHelper = inUriHelper;
            this.hereMapsShowPlaceTask = inMapsShowPlaceTask;
            this.webBrowserTask = inWebBrowserTask;
            this.stringBuilder = inStringBuilder;
            this.service = inService;
            this.appNotifications = inAppNotifications;
            this.deviceConfigurationProvider = inDeviceConfigurationProvider;

            // Adds the pin button first and the menu items in the order connect/disconnect,
            // rename, reset, remove, help. UpdateApplicationBar reads Buttons[0] as the pin
            // button, and RESET_ITEM_INDEX matches the reset item's slot in this order.
            this.SetupApplicationBar(pinButton, this.disAndConnectMenuItem, inRenameMenuItem, this.resetMenuItem, this.removeMenuItem, this.helpMenuItem);
            //AH apps compatible with the selected device
            this.InstalledCompatibleApplications = new ObservableCollection<Tuple<IMarketplaceApplication, IPackage>>();
            this.NotInstalledCompatibleApplications = new ObservableCollection<IMarketplaceApplication>();
            // Device and nearby lists are taken straight from the device manager, so changes made
            // there show through these properties.
            this.Devices = this.deviceManager.Devices;
            this.NearbyDevices = this.deviceManager.NearbyDevices;
            this.appTerminator = inAppTerminator;
            this.deviceResetter = inDeviceResetter;
            this.launcher = inLauncher;
            this.notificationDeviceProvider = inNotificationDeviceProvider;
            this.updateTileHelper = inUpdateTileHelper;
        }
        #endregion

        #region Properties

        // Properties

        /// <summary>
        /// Gets Observable collection of application marketplace for not installed compatible application
        /// </summary>
        public ObservableCollection<IMarketplaceApplication> NotInstalledCompatibleApplications { get; private set; }

        /// <summary>
        /// Gets Observable collection of application marketplace for installed compatible application
        /// </summary>
        public ObservableCollection<Tuple<IMarketplaceApplication, IPackage>> InstalledCompatibleApplications { get; private set; }

        /// <summary>
        /// Gets the application bar
        /// </summary>
        public IApplicationBar ApplicationBar
        {
            get
            {
                return this.pageUtils.ApplicationBar;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether get app UI is visible
        /// </summary>
        public bool IsGetAppUIVisible
        {
            get
            {
                return this.isGetAppUIVisible;
            }

            set
            {
                // The equality guard keeps repeated assignments of the same value from raising
                // notifications. Seven panel properties are re-raised because each of them reads
                // IsGetAppUIVisible.
                if (value != this.isGetAppUIVisible)
                {
                    this.SetProperty(ref this.isGetAppUIVisible, value);
                    this.NotifyPropertyChanged(() => this.IsConnectionStatusPanelVisible);
                    this.NotifyPropertyChanged(() => this.IsLastSeenInfoPanelVisible);
                    this.NotifyPropertyChanged(() => this.IsDeviceStatusDetailsPanelVisible);
                    this.NotifyPropertyChanged(() => this.IsCompatibleAppsPanelVisible);
                    this.NotifyPropertyChanged(() => this.IsNoCompatibleAppsPanelVisible);
                    this.NotifyPropertyChanged(() => this.IsRedirectButtonPanelVisible);
                    this.NotifyPropertyChanged(() => this.IsInstalledAppsTextVisible);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the image it to be shown or not
        /// </summary>
        public new Visibility ShowsDeviceIcon
        {
            get
            {
                return this.showsDeviceIcon;
            }

            set
            {
                this.SetProperty(ref this.showsDeviceIcon, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected device
        /// </summary>
        public IDevice Device
        {
            get
            {
                return this.currentDevice;
            }

            set
            {
                // Interface comparison here is by reference. Assigning the same instance again
                // does nothing, while any new value, including null, gets a fresh GearAccessory
                // wrapper and refreshes the last-seen panel.
                if (value != this.currentDevice)
                {
                    this.currentDevice = value;
                    this.currentDeviceGearWrapper = new GearAccessory(value);
                    this.NotifyPropertyChanged(() => this.Device);
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Gets a value indicating if there are more compatible applications to be installed
        /// </summary>
        public bool IsMoreCompatibleApplicationsAvailable
        {
            get
            {
                // An empty or missing list counts as no more apps, which ApplicationDownloadStatus
                // and LoadApplications both rely on.
                if (this.NotInstalledCompatibleApplications != null && this.NotInstalledCompatibleApplications.Count != 0)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether there are locally compatible apps installed
        /// </summary>
        public bool CompatibleApplicationsInstalled
        {
            get
            {
                if (this.InstalledCompatibleApplications != null && this.InstalledCompatibleApplications.Count != 0)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the installed apps listing panel is visible
        /// </summary>
        public bool IsCompatibleAppsPanelVisible
        {
            get
            {
                // Example: one installed compatible app, app pivot visible and the get-app UI
                // hidden gives true. If the get-app UI is showing, this panel and the no-apps
                // panel are both false.
                return this.CompatibleApplicationsInstalled && !this.IsGetAppUIVisible && this.IsAppPivotVisible;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the installed apps text is visible
        /// </summary>
        public bool IsInstalledAppsTextVisible
        {
            get
            {
                return this.IsAppPivotVisible && !this.IsGetAppUIVisible;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the no apps tect is visible
        /// </summary>
        public bool IsNoCompatibleAppsPanelVisible
        {
            get
            {
                return !this.CompatibleApplicationsInstalled && !this.IsGetAppUIVisible && this.IsAppPivotVisible;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the redirect button has to be visible
        /// </summary>
        public bool IsRedirectButtonPanelVisible
        {
            get
            {
                bool isPanelVisible = true;
                // For a device whose configuration names a dedicated app launch, the redirect
                // panel follows IsGetAppUIVisible. For every other device it is always shown.
                if (this.DeviceHasDedicatedAppLaunch())
                {
                    isPanelVisible = this.IsGetAppUIVisible;
                }

                return isPanelVisible;
            }
        }

        /// <summary>
        /// Gets or sets the selected index of detail page
        /// </summary>
        public int SelectedPivotItemIndex
        {
            get
            {
                return this.selectedPivotItemIndex;
            }

            set
            {
                // Only a real change of index updates the application bar. Re-selecting the same
                // pivot leaves it as is.
                if (this.selectedPivotItemIndex != value)
                {
                    this.selectedPivotItemIndex = value;
                    this.SetApplicationBarVisibilityBasedOnPivot(value);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether progress bar is visible
        /// </summary>
        public bool IsProgressBarVisible
        {
            get
            {
                // The progress bar shows while any of three things is true: the app list is still
                // downloading, the device status is Connecting, or images are downloading.
                bool isGetCompatibleApplicationStatusLoadingOnProgress = this.appManager.SavedAppsDownloadStatus == AppsDownloadStatus.Downloading;

                return isGetCompatibleApplicationStatusLoadingOnProgress || this.IsDeviceConnectingOrPairing() || this.imageDownloadStatus.IsDownloading;
            }
        }

        /// <summary>
        /// Gets a the progress bar text 
        /// </summary>
        public string ProgressBarText
        {
            get
            {
                // Only the Connecting status switches the text. Downloads of apps or images use
                // the generic loading text.
                if (this.IsDeviceConnectingOrPairing())
                {
                    return Nokia.DeviceHub.L10n.Resx.AppResources.NLNokiaDeviceHubConnectingStatusText;
                }

                return Nokia.DeviceHub.L10n.Resx.AppResources.NLNokiaDeviceHubLoadingText;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the connection status panel is visible
        /// </summary>
        public bool IsConnectionStatusPanelVisible
        {
            get
            {
                return !this.IsGetAppUIVisible;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the last time seen panel is visible
        /// </summary>
        public bool IsLastSeenInfoPanelVisible
        {
            get
            {
                // Hidden while the device initializes, connects or is paired, and when there is no
                // last-seen data. For example, an Available device with LastSeenInfo set and the
                // get-app UI hidden shows the panel.
                if (this.Device != null && !this.Device.IsInitializing && this.Device.Status != AvailabilityStatusType.Connecting && this.Device.Status != AvailabilityStatusType.Paired && this.Device.LastSeenInfo != null && !this.IsGetAppUIVisible)
                {
                    return true;
                }

                return false;
            }
        }
        /// <summary>
        /// Gets a value indicating whether the overview pivot is visible
        /// </summary>
        public bool IsOverviewPivotVisible
        {
            get
            {
                return this.isOverviewPivotVisible;
            }
            set
            {
                this.SetProperty(ref this.isOverviewPivotVisible, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the app pivot is visible
        /// </summary>
        public bool IsAppPivotVisible
        {
            get
            {
                return this.isAppPivotVisible;
            }
            set
            {
                // Re-raises the three app panel properties that read IsAppPivotVisible. The guard
                // skips this when the value does not change.
                if (value != this.isAppPivotVisible)
                {
                    this.SetProperty(ref this.isAppPivotVisible, value);
                    this.NotifyPropertyChanged(() => this.IsInstalledAppsTextVisible);
                    this.NotifyPropertyChanged(() => this.IsCompatibleAppsPanelVisible);
                    this.NotifyPropertyChanged(() => this.IsNoCompatibleAppsPanelVisible);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the settings pivot is visible
        /// </summary>
        public bool IsSettingsPivotVisible
        {
            get
            {
                return this.isSettingsPivotVisible;
            }
            set
            {
                this.SetProperty(ref this.isSettingsPivotVisible, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the root frame is visible
        /// </summary>
        public bool IsRootFrameVisible
        {
            get
            {
                return this.isRootFrameVisible;
            }

            set
            {
                this.SetProperty(ref this.isRootFrameVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets the last time seen info
        /// </summary>
        public string LastSeenInfoText { get; set; }

        /// <summary>
        /// Gets or sets the last time seen location
        /// </summary>
        public string LastSeenLocationLinkText { get; set; }

        /// <summary>
        /// Gets a value indicating whether device status details panel is visible
        /// </summary>
        public bool IsDeviceStatusDetailsPanelVisible
        {
            get
            {
                // Requires a Paired device with at least one of the BatteryLevel, PlayBackTime or
                // TalkTime capability properties (see DeviceHasStatusDetails).
                if (this.Device != null && (this.Device.Status == AvailabilityStatusType.Paired) && this.DeviceHasStatusDetails() && !this.IsGetAppUIVisible)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the connection status text
        /// </summary>
        public string ConnectionStatusText
        {
            get
            {
                // Returns empty for no device, for an initializing device, for a status with no
                // case below such as Connecting, and for any exception thrown while reading the
                // status.
                if ((this.Device != null) && (this.Device.IsInitializing == false))
                {
                    try
                    {
                        switch (this.Device.Status)
                        {
                            case AvailabilityStatusType.Available:
                                // An Available device may still be usable through non-Bluetooth
                                // capabilities; ResolveAvailableStatusText picks the text from
                                // those capabilities.
                                return this.ResolveAvailableStatusText();
                            case AvailabilityStatusType.Paired:
                                return Nokia.DeviceHub.L10n.Resx.AppResources.NLNokiaDeviceHubConnectedStatusText;
                            case AvailabilityStatusType.Unavailable:
                                return Nokia.DeviceHub.L10n.Resx.AppResources.NLNokiaDeviceHubNotAvailableStatusText;
                        }
                    }
                    catch
                    {
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the application download status text
        /// </summary>
        public string ApplicationDownloadStatus
        {
            get
            {
                // While downloading with nothing to list yet, the text stays empty. Once some
                // not-installed apps exist, the recommended-apps heading shows even during the
                // download.
                if (this.appManager.SavedAppsDownloadStatus == AppsDownloadStatus.Downloading)
                {
                    //i.e the first time when "loading" is shown
                    if (!this.IsMoreCompatibleApplicationsAvailable)
                    {
                        return string.Empty;
                    }
                }

                if (this.IsMoreCompatibleApplicationsAvailable)
                {
                    return Nokia.DeviceHub.L10n.Resx.AppResources.NLNokiaDeviceHubRecommendedAppsText;
                }
                else
                {
                    // AppsAvailable false leads to an error text: disk-full when the manager
                    // reports IsOutOfDiskSpaceError, otherwise the internet connection text.
                    if (this.appManager.AppsAvailable)
                    {
                        return Nokia.DeviceHub.L10n.Resx.AppResources.NLNokiaDeviceHubNoAppsMessageText;
                    }
                    else
                    {
                        if (this.appManager.IsOutOfDiskSpaceError)
                        {
                            return Nokia.DeviceHub.L10n.Resx.AppResources.NLNokiaDeviceHubPhoneFullMessageText;
                        }
                        return Nokia.DeviceHub.L10n.Resx.AppResources.NLNokiaDeviceHubInternetConnectionMessageText;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the Installed application download status text
        /// </summary>
        public string InstalledApplicationDownloadStatus
        {
            get
            {
                // Same order of checks as ApplicationDownloadStatus, except there is no
                // recommended-apps branch. While downloading, the text is always empty.
                if (this.appManager.SavedAppsDownloadStatus == AppsDownloadStatus.Downloading)
                {
                    //i.e the first time when "loading" is shown
                    return string.Empty;
                }
                else
                {
                    if (this.appManager.AppsAvailable)
                    {
                        return Nokia.DeviceHub.L10n.Resx.AppResources.NLNokiaDeviceHubNoInstalledAppsMessageText;
                    }
                    else
                    {
                        if (this.appManager.IsOutOfDiskSpaceError)
                        {
                            return Nokia.DeviceHub.L10n.Resx.AppResources.NLNokiaDeviceHubPhoneFullMessageText;
                        }
                        return Nokia.DeviceHub.L10n.Resx.AppResources.NLNokiaDeviceHubInternetConnectionMessageText;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the get apps hyperlink text
        /// </summary>
        public string GetAppsHyperlinkText
        {
            get
            {
                // Hides the get-apps link whenever the app manager reports no apps available.
                if (!this.appManager.AppsAvailable)
                {
                    return string.Empty;
                }

                return Nokia.DeviceHub.L10n.Resx.AppResources.NLNokiaDeviceHubGetAppsText;
            }
        }

        #endregion

        #region Member functions

        /// <summary>
        /// Called when navigated to the UI element
        /// </summary>
        /// <param name="uri">uri parameter</param>
        /// <param name="navigationMode">navigationMode parameter</param>
        /// <param name="queryString">queryString parameter</param>
        public override async void OnNavigatedTo(Uri uri, NavigationMode navigationMode, IDictionary<string, string> queryString)
        {
            // navigationCount is incremented before anything is awaited. The visit number taken
            // here is compared after SetDeviceDetailsPage returns.
            base.OnNavigatedTo(uri, navigationMode, queryString);
            int visit = ++this.navigationCount;
            // Stored for CanGoBackToMainpage, which skips GoBack for tile launches.
            this.isTileLaunched = this.IsTileLaunch(queryString);

            this.Device = this.contentService.SelectedDevice;
            // A selection that the device manager no longer holds is dropped from both this view
            // model and the content service, so the toast or fallback path below takes over.
            if (!this.deviceManager.Devices.Contains(this.Device))
            {
                this.Device = null;
                this.contentService.SelectedDevice = null;
            }

            if (this.Device == null)
            {
                // Both toast keys must be present. With only one of them, the page behaves as if
                // nothing was selected and goes to the main page.
                if (queryString.ContainsKey("toastLaunchMac") && queryString.ContainsKey("toastLaunchType"))
                {
                    this.toastDevMacAddress = queryString["toastLaunchMac"];
                    this.toastDevGearType = queryString["toastLaunchType"];
                    // Matches by substring of a capability endpoint reference (see HasMacAddress).
                    // The first matching device becomes the selection.
                    var toastDevice = this.deviceManager.Devices.Where((dev) => this.HasMacAddress(dev, this.toastDevMacAddress)).ToList();
                    if (toastDevice.Count > 0)
                    {
                        this.contentService.SelectedDevice = this.deviceManager.Devices.First((dev) => this.HasMacAddress(dev, this.toastDevMacAddress));
                        this.Device = this.contentService.SelectedDevice;
                    }
                    else
                    {
                        // The toasted device is not known yet, so the page waits for it to be
                        // added. The flag lets OnNavigatedFrom and Devices_CollectionChanged
                        // remove this handler exactly once.
                        this.deviceManager.Devices.CollectionChanged += new NotifyCollectionChangedEventHandler(this.Devices_CollectionChanged);
                        this.devicesCollectionChangedSubscribed = true;
                    }
                }
                else
                {
                    ////no device selected, and no toast parameter... nothing to do here!
                    this.pageUtils.NavigationService.Navigate("/Views/MainPage.xaml");
                    // Removes a back stack entry right after asking for the main page. The method
                    // returns before any event subscriptions are made.
                    this.pageUtils.NavigationService.RemoveBackEntry();
                    return;
                }
            }

            // IndexOf returns -1 when the selected device is missing from the list, so only a
            // found device at a position after the first is remembered.
            var index = this.deviceManager.Devices.IndexOf(this.contentService.SelectedDevice);

            ////first device doesn't need the remember call because of the default behaviour (list is automatically sorted with last connected device to top)
            if (index > 0)
            {
                this.deviceManager.RememberDevice(this.Device);
            }

            if (this.Device != null)
            {
                this.analytics.LogUserActivity("DeviceDetailsPageOpened", new Dictionary<string, string> { { "DeviceType", this.Device.Type.ToString() } });
            }

            App app = Application.Current as App;

            // Cleared on every visit, so only an app launched during this visit can hide the root
            // frame and later trigger termination.
            this.launchedApp = false;

            if (queryString.ContainsKey("protocolAppLaunch"))
            {
                // Auto-launch runs only on a fresh forward navigation, not when the page is
                // returned to with a protocol URI still in its query.
                if (navigationMode == NavigationMode.New)
                {
                    this.AutolaunchDefaultApp(uri.ToString());
                }
            }
            
            // When an app was launched, the root frame stays hidden. Leaving it false also keeps
            // the application bar hidden through SetApplicationBarVisibilityBasedOnPivot.
            if (!this.launchedApp)
            {
                this.IsRootFrameVisible = true;
                this.UpdateApplicationBar();
            }

            // This may swap in a placeholder Device for a toast launch that has no device yet.
            // Everything below therefore reads this.Device again instead of a local copy.
            await this.SetDeviceDetailsPage();
            // If OnNavigatedFrom ran during the await, the counter has moved on. Example: entering
            // sets it to 5, leaving makes it 6, so this visit stops instead of subscribing to
            // events on a page that is no longer shown.
            if (visit != this.navigationCount)
            {
                return;
            }

            this.UpdateApplicationBar();
            this.SetDeviceStatusInformation();


            // App loading is queued on the dispatcher so it runs after this method returns control
            // to the page.
            this.pageUtils.Dispatcher.BeginInvoke(() =>
                {
                    this.LoadApplications();
                });

            // Each handler subscribed here is removed in OnNavigatedFrom. Adding one here means
            // adding its removal there too, or it piles up across visits.
            this.appManager.InstalledApplicationsChanged += this.InstalledApplicationsChanged;
            //// register for ah app changed events which gets fired when ah apps changes
            this.appManager.AHAppsChangedHandler += this.ApplicationsChanged;

            this.uiHandler.RebuildAppList();

            // Clears the download count left from a previous visit before listening, so the
            // progress bar reflects only this page's images.
            this.imageDownloadStatus.Reset();
            this.imageDownloadStatus.DownloadCountChanged += this.ImageDownloadStatusChanged;

            this.deviceManager.DeviceRemovedEvent += this.DeviceRemoved;

            if (this.Device != null)
            {
                // Removing before adding keeps a single subscription even if SetDeviceDetailsPage
                // already attached the handler to the placeholder device.
                this.Device.PropertyChanged -= this.DevicePropertyChanged;
                this.Device.PropertyChanged += this.DevicePropertyChanged;
                this.Refresh();
            }

            // Radio changes alter whether the connect item is enabled and whether remove is
            // allowed, so the app bar is rebuilt on each change.
            this.service.BluetoothService.BluetoothRadioStateChangedEvent += this.BluetoothService_BluetoothRadioStateChangedEvent;
        }

        /// <summary>
        /// Event triggered when bluetooth radio state changes.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">arguments</param>
        public void BluetoothService_BluetoothRadioStateChangedEvent(object sender, BluetoothRadioStateChangedEventArgs e)
        {
            // The event can arrive off the UI thread, so the app bar update is posted to the
            // dispatcher.
            this.pageUtils.Dispatcher.BeginInvoke(() =>
            {
                this.UpdateApplicationBar();
            });
        }
        /// <summary>
        /// Method to handle device property changes
        /// </summary>
        /// <param name="sender">sender parameter</param>
        /// <param name="e">Arguments</param>
        public void DevicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // After the page has moved to the wireless charging plate page for this device,
            // further property events are ignored.
            if (this._isMyrskyDetected)
                return;

            this.pageUtils.Dispatcher.BeginInvoke(() =>
            {
                try
                {
                    // "Self" means the whole device changed. The gear wrapper is rebuilt from
                    // currentDevice before anything reads capabilities.
                    if (e.PropertyName == "Self")
                    {
                        string stringValue;
                        GearAccessory device = new GearAccessory(this.currentDevice);
                        this.currentDeviceGearWrapper = device;
                        this.SetViewElementsEnabledBasedOnDeviceStatus(this.Device.Status);

                        if (this.Device.Status == AvailabilityStatusType.Paired && device.GearCapability != null)
                        {
                            if (device.IsGearAccessory() && !this._isMyrskyDetected)
                            {
                                string type;
                                // TryGetValue leaves type null when the Bluetooth capability has
                                // no DeviceType entry, and the null check then skips the match.
                                device.BluetoothCapability.Properties.TryGetValue("DeviceType", out type);
                                if (type != null && type.Equals("Myrsky", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    this._isMyrskyDetected = true;

                                    var app = (Application.Current as App);
                                    // Default notification apps are installed for the device's
                                    // Bluetooth address before navigating. The current page is
                                    // then removed from the back stack, so Back does not return
                                    // here.
                                    var model = new NotificationApps(app.ContentService.RegistryManager, device.GetBluetoothAddress());
                                    model.InstallDefaultApps();
                                    NavigationHelper.NavigateTo("/Views/WirelessChargingPlatePage.xaml");
                                    NavigationHelper.RemoveBackEntry();
                                    return;
                                }
                            }

                            this.UpdateApplicationBar();

                            this.SetDeviceDetailsPage();
                            this.SetDeviceStatusInformation();
                            // Only binding properties that already hold a value and have a
                            // same-named capability property are overwritten with the capability's
                            // string.
                            for (int i = 0; i < this.uiHandler.BindingProperties.Count; i++)
                            {
                                // SetDeviceProperty is held false while capability values are
                                // copied into the binding properties. It is set back to true once,
                                // after the loop, so the final state is true even when the list is
                                // empty.
                                this.uiHandler.SetDeviceProperty = false;
                                device.GearCapability.Properties.TryGetValue(this.uiHandler.BindingProperties[i].Name, out stringValue);

                                if ((this.uiHandler.BindingProperties[i].PropertyValue != null) && (stringValue != null))
                                {
                                    this.uiHandler.BindingProperties[i].PropertyValue = stringValue.ToString();
                                }
                            }

                            this.uiHandler.SetDeviceProperty = true;
                        }
                    }
                    else if (e.PropertyName == "Status")
                    {
                        // A status change can toggle the connect text, the reset and remove items,
                        // the enabled state of the view and the progress bar, so all of them are
                        // refreshed together.
                        this.UpdateApplicationBar();
                        this.SetDeviceStatusInformation();
                        this.SetViewElementsEnabledBasedOnDeviceStatus(this.Device.Status);
                        this.NotifyPropertyChanged(() => this.ProgressBarText);
                        this.NotifyPropertyChanged(() => this.IsProgressBarVisible);
                        this.NotifyPropertyChanged(() => this.IsLastSeenInfoPanelVisible);
                    }
                    else if (e.PropertyName == "LastSeenInfo")
                    {
                        // Re-derives the last-seen texts and re-raises the panels that depend on
                        // them.
                        this.SetDeviceStatusInformation();
                    }
                    else if (e.PropertyName == "IsInitializing")
                    {
                        // The status text and last-seen panel both return empty or hidden while
                        // the device initializes, so they need updating when that flag flips.
                        this.NotifyPropertyChanged(() => this.ConnectionStatusText);
                        this.NotifyPropertyChanged(() => this.IsLastSeenInfoPanelVisible);
                    }
                }
                catch (Exception ex)
                {
                    // Errors inside the dispatched handler are only traced, so one bad property
                    // event does not stop later ones from being handled.
                    Tracer.Trace(ex.Message);
                }
            });
        }

        /// <summary>
        /// Releases the notification device
        /// </summary>
        public void ReleaseNotificationDevice()
        {
            App app = Application.Current as App;
            // Returns without doing anything when the current application object is not the App
            // type.
            if (app == null)
            {
                return;
            }

            var notificationDevice = this.uiHandler.NotificationDevice;
            if (notificationDevice != null)
            {
                // The handler's reference is cleared before the provider releases the device, so
                // the UI never holds a device that has already been released.
                this.uiHandler.NotificationDevice = null;
                this.notificationDeviceProvider.ReleaseNotificationDevice(notificationDevice);
            }
        }

        /// <summary>
        /// Disposes the model(OnBackKeyPress command will fire after navigated to method and before navigatedfrom. OnBackKeyPress command checks the applicationbar visibility and app bar is set false in detailspage viewmodel's navigatedto method. that's why it is called in navigatedfrom)
        /// </summary>
        public override void OnNavigatedFrom()
        {
            // Incrementing the counter here makes any OnNavigatedTo still awaiting
            // SetDeviceDetailsPage return early when it resumes.
            base.OnNavigatedFrom();
            this.navigationCount++;
            this.imageDownloadStatus.DownloadCountChanged -= this.ImageDownloadStatusChanged;
            this.deviceManager.DeviceRemovedEvent -= this.DeviceRemoved;
            this.appManager.InstalledApplicationsChanged -= this.InstalledApplicationsChanged;
            this.appManager.AHAppsChangedHandler -= this.ApplicationsChanged;
            this.service.BluetoothService.BluetoothRadioStateChangedEvent -= this.BluetoothService_BluetoothRadioStateChangedEvent;
            if (this.devicesCollectionChangedSubscribed)
            {
                // Only removed when OnNavigatedTo or a later add left it attached. The flag avoids
                // a removal that was never paired with a subscription.
                this.deviceManager.Devices.CollectionChanged -= this.Devices_CollectionChanged;
                this.devicesCollectionChangedSubscribed = false;
            }

            if (this.Device != null)
            {
                this.Device.PropertyChanged -= this.DevicePropertyChanged;
                // Setting Device to null also replaces the gear wrapper with one built from null
                // and raises Device change notifications.
                this.Device = null;
            }

            if (this.launchedApp)
            {
                this.launchedApp = false;
                // An app launched from this page ends the application when the page is left, and
                // the flag is cleared first.
                this.appTerminator.Terminate();
            }
        }

        /// <summary>
        /// Method which is invoked when back key is pressed from its corresponding view
        /// </summary>
        public void OnBackKeyPress()
        {
            // When the previous page is the location page, RemoveBackStackEntries drops up to two
            // entries, so Back skips past it.
            if (this.pageUtils.NavigationService.IsPreviousPage("/Views/FueLocationPage.xaml"))
            {
                this.RemoveBackStackEntries();
            }
        }

        /// <summary>
        /// Method used to remove the back stack entries.
        /// </summary>
        public void RemoveBackStackEntries()
        {
            // Each removal is guarded separately: with one entry on the stack only that entry
            // goes, with none nothing happens.
            if (this.pageUtils.NavigationService.CanGoBack)
            {
                this.pageUtils.NavigationService.RemoveBackEntry();
            }

            if (this.pageUtils.NavigationService.CanGoBack)
            {
                this.pageUtils.NavigationService.RemoveBackEntry();
            }
        }

        /// <summary>
        /// Method to handle compatible application item tap
        /// </summary>
        /// <param name="app">app parameter</param>
        public void CompatibleApplicationTap(IMarketplaceApplication app)
        {
            // A null app is ignored; otherwise the app's store page is opened.
            if (app != null)
            {
                this.marketplaceLauncher.ShowInMarketplace(app);
            }
        }

        /// <summary>
        /// Method to handle compatible application item tap
        /// </summary>
        /// <param name="package">the installed app package</param>
        public void InstalledAppsItemTap(IPackage package)
        {
            package.Launch(string.Empty);
        }

        /// <summary>
        /// Method is invoked when last location gets clicked
        /// </summary>
        public void LastSeenLocationClick()
        {
            // Needs a location in Item2 of LastSeenInfo; without it the tap does nothing.
            if (this.Device.LastSeenInfo != null && this.Device.LastSeenInfo.Item2 != null)
            {
                GearAccessory device = new GearAccessory(this.Device);
                // Analytics reports the gear accessory type when there is one and falls back to
                // the device's Type.
                string selectedDeviceType = string.IsNullOrEmpty(device.GetGearAccessoryType()) ? this.Device.Type.ToString() : device.GetGearAccessoryType();
                this.analytics.LogUserActivity("LastSeenMapLaunched", new Dictionary<string, string> { { "DeviceType", selectedDeviceType } });

                // The map shows the last-seen location titled with the device nickname.
                this.hereMapsShowPlaceTask.Location = this.Device.LastSeenInfo.Item2;
                this.hereMapsShowPlaceTask.Title = this.Device.Nickname;
                this.hereMapsShowPlaceTask.Show();
            }
        }

        /// <summary>
        /// Set the device detail page based on the selected device and device configuration.
        /// </summary>
        public async Task SetDeviceDetailsPage()
        {
            //For tilelaunch always opens device details page with present selected device. that's why it needs a check with the selected device.
            if ((this.Device == null) && (string.IsNullOrEmpty(this.toastDevGearType)))
            {
                // Without a device and without a toast gear type there is no configuration to look
                // up, so the page is left unchanged.
                return;
            }

            DeviceConfiguration configuration;

            // A device that is not a gear accessory gets no configured page unless a toast type
            // forces the lookup.
            if (string.IsNullOrEmpty(this.toastDevGearType) && !this.currentDeviceGearWrapper.IsGearAccessory())
            {
                return;
            }
            else
            {
                configuration = this.GetCurrentDeviceConfig();
            }

            if (configuration == null)
            {
                return;
            }

            // Reached only with a configuration. The icon and the overview and app pivots follow
            // what that configuration asks for.
            this.ShowsDeviceIcon = Visibility.Visible;
            this.IsOverviewPivotVisible = configuration.IsOverviewPivotNeeded();
            this.IsAppPivotVisible = configuration.IsAppPivotNeeded();

            // One device image is created per configured icon, in the order the configuration
            // lists them.
            foreach (Icon icon in configuration.Info.Icons)
            {
                this.uiHandler.CreateDeviceImage(icon);
            }

            ICapability deviceCapability = null;
            // A null wrapper means no device was ever assigned, as in a toast launch before the
            // device appears. A placeholder device with a blank nickname stands in, and the real
            // one replaces it in Devices_CollectionChanged.
            if (this.currentDeviceGearWrapper != null)
            {
                deviceCapability = this.currentDeviceGearWrapper.GearCapability;
            }
            else
            {
                this.Device = new Device() { Nickname = " " };
                this.Device.PropertyChanged -= this.DevicePropertyChanged;
                this.Device.PropertyChanged += this.DevicePropertyChanged;
            }

            // The provider is asked for a notification device for the current Device, which may be
            // the placeholder.
            var notificationDevice = await this.notificationDeviceProvider.GetNotificationDeviceFor(this.Device);
            ////DO NOT ASSIGN TO UIHandler.NotificationDevice or App.NotificationDevice BEFORE INITIALIZING THE NEW DEVICE
            if (notificationDevice != null && notificationDevice.IsInitialized == false)
            {
                await notificationDevice.InitializeAsync();
            }

            // The settings pivot needs the configuration's permission and a notification device
            // that is absent or not waiting for its device.
            this.IsSettingsPivotVisible = configuration.IsSettingsPivotNeeded() && (notificationDevice == null || !notificationDevice.IsWaitingForDevice);
            this.uiHandler.CreateUIElements(configuration, deviceCapability, this.Device, notificationDevice);

            if (this.Device != null)
            {
                // Playback, talk time and battery texts are only filled for a Paired device, since
                // they read the gear capability's properties.
                if (this.Device.Status == AvailabilityStatusType.Paired)
                {
                    this.SetPlayBackTime();
                    this.SetTalkTime();
                    this.SetBatteryLevel();
                }

                // The view stays enabled for every status except Connecting here.
                // SetViewElementsEnabledBasedOnDeviceStatus later narrows this to Paired only.
                this.uiHandler.IsViewEnabledProperty.IsEnabled = this.Device.Status != AvailabilityStatusType.Connecting ? true : false;

                this.uiHandler.UpdateImageStatus(this.Device.Status);
            }
        }

        /// <summary>
        /// To check whether the device is opened from start tile scree
        /// </summary>
        /// <param name="queryString">queryString parameter</param>
        /// <returns>true or false</returns>
        protected bool IsTileLaunch(IDictionary<string, string> queryString)
        {
            // A missing key or a value that bool.TryParse rejects, such as "yes", counts as not
            // launched from a tile.
            if (queryString.ContainsKey("tileLaunch"))
            {
                bool value = false;
                if (Boolean.TryParse(queryString["tileLaunch"], out value))
                {
                    return value;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets called when the notification is dismissed
        /// </summary>
        /// <param name="result">PinEntryControlChangedEventArgs result</param>
        /// <param name="device">the device</param>
        protected override void OnBluetoothNotificationDismissed(PinEntryControlChangedEventArgs.QueryResultType result, IDevice device)
        {
            // The base pairing class calls these three overrides. Each one queues the same app bar
            // and progress refresh through UpdateView.
            this.UpdateView();
        }

        /// <summary>
        /// Gets called when device paired successfully
        /// </summary>
        /// <param name="device">the device</param>
        protected override void OnDevicePaired(IDevice device)
        {
            this.UpdateView();
        }

        /// <summary>
        /// Busy state of the Bluetooth helper feeds the same refresh as pairing results.
        /// </summary>
        protected override void OnBluetoothBusyChanged(bool busy)
        {
            this.UpdateView();
        }

        #region Private functions
        /// <summary>
        /// Updates all listed last seen properties
        /// </summary>
        private void Refresh()
        {
            // Called by the Device setter. Only the last-seen panel visibility is re-raised here.
            this.NotifyPropertyChanged(() => this.IsLastSeenInfoPanelVisible);
        }

        /// <summary>
        /// Update properties for view that wait for bluetooth service or device pairing to finish, and update applicationbar elements.
        /// </summary>
        private void UpdateView()
        {
            // Posted to the dispatcher because the base class may call back from another thread.
            this.pageUtils.Dispatcher.BeginInvoke(() =>
            {
                this.UpdateApplicationBar();
                if (this.Device != null)
                {
                    this.SetViewElementsEnabledBasedOnDeviceStatus(this.Device.Status);
                }

                this.NotifyPropertyChanged(() => this.ProgressBarText);
                this.NotifyPropertyChanged(() => this.IsProgressBarVisible);
            });
        }

        /// <summary>
        /// Gets the play back time of the gear device
        /// </summary>
        private void SetPlayBackTime()
        {
            // A missing PlayBackTime key leaves the existing texts untouched. A value that
            // double.Parse cannot read throws to the caller.
            if (this.currentDeviceGearWrapper.GearCapability.Properties.ContainsKey("PlayBackTime"))
            {
                double playbackTime = double.Parse(this.currentDeviceGearWrapper.GearCapability.Properties["PlayBackTime"]);
                // The stored value is divided by 60 and then compared against 1 and 1.5. Example:
                // "30" gives 0.5 (less-than text), "75" gives 1.25 (one text), "150" gives 2.5.
                double playbackMinutes = playbackTime / 60;

                this.uiHandler.IsViewEnabledProperty.PlayBackTimeText = AppResources.NLNokiaDeviceHubPlayTimeSubheadingText;
                if (playbackMinutes < 1)
                {
                    this.uiHandler.IsViewEnabledProperty.PlayBackTimeStatusText = AppResources.NLNokiaDeviceHubTimeLessHourText;
                }
                else if (playbackMinutes >= 1 && playbackMinutes < 1.5)
                {
                    this.uiHandler.IsViewEnabledProperty.PlayBackTimeStatusText = AppResources.NLNokiaDeviceHubTimeOneHourText;
                }
                else
                {
                    // Convert.ToInt32 rounds to the nearest whole number, with halves going to the
                    // even one. So 2.5 becomes 2 and 3.5 becomes 4 in the formatted text.
                    int playbackHours = Convert.ToInt32(playbackMinutes);
                    this.uiHandler.IsViewEnabledProperty.PlayBackTimeStatusText = String.Format(AppResources.NLNokiaDeviceHubTimeHoursText, playbackHours);
                }
            }
        }

        /// <summary>
        /// Gets the talk time of the gear device
        /// </summary>
        private void SetTalkTime()
        {
            if (this.currentDeviceGearWrapper.GearCapability.Properties.ContainsKey("TalkTime"))
            {
                // Same scaling and thresholds as SetPlayBackTime. Example: "5400" gives 90,
                // formatted with 90 as the number.
                double talkTimeSeconds = double.Parse(this.currentDeviceGearWrapper.GearCapability.Properties["TalkTime"]);
                double talkTimeMinutes = talkTimeSeconds / 60;

                this.uiHandler.IsViewEnabledProperty.TalkTimeText = AppResources.NLNokiaDeviceHubTalkTimeSubheadingText;
                if (talkTimeMinutes < 1)
                {
                    this.uiHandler.IsViewEnabledProperty.TalkTimeStatusText = AppResources.NLNokiaDeviceHubTimeLessHourText;
                }
                else if (talkTimeMinutes >= 1 && talkTimeMinutes < 1.5)
                {
                    this.uiHandler.IsViewEnabledProperty.TalkTimeStatusText = AppResources.NLNokiaDeviceHubTimeOneHourText;
                }
                else
                {
                    int talkTimeHours = Convert.ToInt32(talkTimeMinutes);
                    this.uiHandler.IsViewEnabledProperty.TalkTimeStatusText = String.Format(AppResources.NLNokiaDeviceHubTimeHoursText, talkTimeHours);
                }
            }
        }

        /// <summary>
        /// Gets the battery level of the Gear Device
        /// </summary>
        private void SetBatteryLevel()
        {
            // A fresh wrapper is built from currentDevice rather than using the cached one.
            GearAccessory device = new GearAccessory(this.currentDevice);
            if (device.GearCapability.Properties.ContainsKey("BatteryLevel"))
            {
                this.uiHandler.IsViewEnabledProperty.BatteryText = AppResources.NLNokiaDeviceHubBatteryLevelSubheadingText;
                // ChargingStatus equal to the exact string "1" shows the charging text and
                // collapses the playback panel. Any other value shows the level instead.
                if (device.GearCapability.Properties.ContainsKey("ChargingStatus") && device.GearCapability.Properties["ChargingStatus"] == "1")
                {
                    this.uiHandler.IsViewEnabledProperty.IsPlayBackPanelVisible = Visibility.Collapsed;
                    this.uiHandler.IsViewEnabledProperty.BatteryStatusText = AppResources.NLNokiaDeviceHubChargingStatusText;
                }
                else
                {
                    this.uiHandler.IsViewEnabledProperty.IsPlayBackPanelVisible = Visibility.Visible;
                    double batteryValue = double.Parse(device.GearCapability.Properties["BatteryLevel"]);
                    // The parsed level is printed without a fixed format. Example: "85.0" parses
                    // to 85 and is shown as "85%".
                    this.uiHandler.IsViewEnabledProperty.BatteryStatusText = batteryValue.ToString() + "%";
                }
            }
        }

        /// <summary>
        /// Method to add disconnect and connect item to the app-bar
        /// </summary>
        /// <param name="text">text parameter</param>
        private void AddDisAndConnectMenuItem(string text)
        {
            this.disAndConnectMenuItem.Text = text;
            // The Contains check keeps the item from being added twice. An item that was removed
            // earlier is appended at the end of the menu.
            if (!this.pageUtils.ApplicationBar.MenuItems.Contains(this.disAndConnectMenuItem))
            {
                this.pageUtils.ApplicationBar.MenuItems.Add(this.disAndConnectMenuItem);
            }
        }

        /// <summary>
        /// Fetches the device configuration for the selected device
        /// </summary>
        /// <returns>the device configuration</returns>
        private DeviceConfiguration GetCurrentDeviceConfig()
        {
            DeviceConfiguration configuration = null;

            // A non-empty toast gear type wins over the device. The device path needs a gear
            // accessory, and both paths take the first configuration whose Pid matches the type.
            if (this.Device != null && string.IsNullOrEmpty(this.toastDevGearType))
            {
                GearAccessory gear = new GearAccessory(this.Device);

                if (gear.IsGearAccessory())
                {
                    var configurations = this.deviceConfigurationProvider.GetConfiguration(this.Device);
                    configuration = configurations.Where(c => c.Pid == gear.GetGearAccessoryType()).FirstOrDefault();
                }
            }
            else if (!string.IsNullOrEmpty(this.toastDevGearType))
            {
                var configurations = this.deviceConfigurationProvider.GetConfiguration(this.toastDevGearType);
                configuration = configurations.Where(c => c.Pid == this.toastDevGearType).FirstOrDefault();
            }

            // Null when no configuration matches, or when there is neither a gear device nor a
            // toast type.
            return configuration;
        }

        /// <summary>
        /// Set the ability of the operation depends on the status of device
        /// </summary>
        /// <param name="status">The status of device</param>
        private void SetViewElementsEnabledBasedOnDeviceStatus(AvailabilityStatusType status)
        {
            // Only Paired enables the view and shows the restart info. Every other status disables
            // it and shows the not-enabled text.
            if (status != AvailabilityStatusType.Paired)
            {
                this.uiHandler.IsViewEnabledProperty.IsEnabled = false;
                this.uiHandler.IsViewEnabledProperty.NotEnabledTextVisibility = Visibility.Visible;
                this.uiHandler.IsViewEnabledProperty.RestartInfoTextVisibility = Visibility.Collapsed;
            }
            else
            {
                this.uiHandler.IsViewEnabledProperty.IsEnabled = true;
                this.uiHandler.IsViewEnabledProperty.NotEnabledTextVisibility = Visibility.Collapsed;
                this.uiHandler.IsViewEnabledProperty.RestartInfoTextVisibility = Visibility.Visible;
            }

            // The device image is updated for every status, enabled or not.
            this.uiHandler.UpdateImageStatus(status);
        }

        /// <summary>
        /// resolves the available status text and returns the text
        /// </summary>
        /// <returns>available status text</returns>
        private string ResolveAvailableStatusText()
        {
            bool bluetoothCapability = false;
            bool otherCapability = false;

            // Each Bluetooth or BLE capability overwrites bluetoothCapability and each other
            // capability overwrites otherCapability, so the last capability of each kind decides.
            foreach (var cap in this.Device.Capabilities)
            {
                if (cap.Properties.ContainsKey("connection-type"))
                {
                    if (cap.Properties["connection-type"] == "bluetooth" || cap.Properties["connection-type"] == "ble")
                    {
                        bluetoothCapability = cap.Status == AvailabilityStatusType.Available;
                        continue;
                    }
                }

                otherCapability = cap.Status == AvailabilityStatusType.Available;
            }

            // Example: a Bluetooth capability Available plus another capability Unavailable gives
            // the not-connected text. If the other one is Available, or there is no available
            // Bluetooth capability, the use-apps text is returned.
            if (!bluetoothCapability || otherCapability)
            {
                return Nokia.DeviceHub.L10n.Resx.AppResources.NLNokiaDeviceHubUseAppsText;
            }

            return Nokia.DeviceHub.L10n.Resx.AppResources.NLNokiaDeviceHubNotConnectedStatusText;
        }

        /// <summary>
        /// Checks if the provided device has a capability with the given mac address
        /// </summary>
        /// <param name="device">the device to check</param>
        /// <param name="mac">the mac address to look for</param>
        /// <returns>true when capability found</returns>
        private bool HasMacAddress(IDevice device, string mac)
        {
            bool macAddressOk = false;
            // The loop keeps going after a match. The result is true if any capability's endpoint
            // reference contains the given text as a substring.
            foreach (ICapability cap in device.Capabilities)
            {
                if (cap.EndPointReference.Contains(mac))
                {
                    macAddressOk = true;
                }
            }
            return macAddressOk;
        }

        /// <summary>
        /// When the device gets added, check for our target device and select it
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">NotifyCollectionChangedEventArgs</param>
        private void Devices_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only additions can bring in the toasted device. Removals, moves and resets are
            // ignored.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                pageUtils.Dispatcher.BeginInvoke(() =>
                {
                    // ToList takes a snapshot first, so the filter works on a fixed copy of the
                    // list rather than the live collection.
                    var toastDevice = this.deviceManager.Devices.ToList().Where((dev) => this.HasMacAddress(dev, this.toastDevMacAddress)).ToList();
                    if (toastDevice.Count > 0)
                    {
                        ////Unregister
                        this.deviceManager.Devices.CollectionChanged -= this.Devices_CollectionChanged;
                        // The handler is unsubscribed as soon as the device is found, so later
                        // additions cannot change the selection.
                        this.devicesCollectionChangedSubscribed = false;
                        this.contentService.SelectedDevice = this.deviceManager.Devices.First((dev) => this.HasMacAddress(dev, this.toastDevMacAddress));
                        ////Set new device
                        if (this.Device != null)
                        {
                            // The handler is detached from the old device, which may be the
                            // placeholder, before the real device replaces it.
                            this.Device.PropertyChanged -= this.DevicePropertyChanged;
                        }
                        this.Device = this.contentService.SelectedDevice;
                        this.Device.PropertyChanged += this.DevicePropertyChanged;
                        // Raising "Self" sends the new device through the DevicePropertyChanged
                        // path, which rebuilds the wrapper and the page for the now-known device.
                        this.Device.TriggerSelfChanged();
                    }
                });
            }
        }

        /// <summary>
        /// This method is invoked when image download status event gets invoked
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">DownloadCountChangedEventArgs</param>
        private void ImageDownloadStatusChanged(object sender, DownloadCountChangedEventArgs e)
        {
            // Download count changes only affect the progress bar, so just its text and visibility
            // are re-raised.
            this.NotifyPropertyChanged(() => this.ProgressBarText);
            this.NotifyPropertyChanged(() => this.IsProgressBarVisible);
        }

        /// <summary>
        /// Set the information displayed on the device.
        /// </summary>
        private void SetDeviceStatusInformation()
        {
            if (this.Device != null)
            {
                // Last-seen texts are recomputed only while their panel would be shown; otherwise
                // they keep their previous values.
                if (this.IsLastSeenInfoPanelVisible)
                {
                    this.UpdateLastSeenStatus();
                }

                this.NotifyPropertyChanged(() => this.IsRedirectButtonPanelVisible);
                this.NotifyPropertyChanged(() => this.IsLastSeenInfoPanelVisible);
                this.NotifyPropertyChanged(() => this.IsDeviceStatusDetailsPanelVisible);
                this.NotifyPropertyChanged(() => this.ConnectionStatusText);
            }
        }

        /// <summary>
        /// Check if the gear device has the status details property
        /// </summary>
        /// <returns>Device status details property flag</returns>
        private bool DeviceHasStatusDetails()
        {
            // True as soon as any capability carries one of the three status keys that
            // SetPlayBackTime, SetTalkTime or SetBatteryLevel read.
            foreach (ICapability cap in this.Device.Capabilities)
            {
                if (cap.Properties.ContainsKey("BatteryLevel") || cap.Properties.ContainsKey("PlayBackTime") || cap.Properties.ContainsKey("TalkTime"))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Check if the gear device has dedicated app launch
        /// </summary>
        /// <returns>Dedicated device launch flag</returns>
        private bool DeviceHasDedicatedAppLaunch()
        {
            // Resolves the configuration the same way the page was built, so a toast launch is
            // judged by the toast type.
            DeviceConfiguration config = this.GetCurrentDeviceConfig();

            // A dedicated app launch is recognised only when the configuration has an extern
            // action of that exact type.
            ExternAction action = config.GetExternAction();

            if (action != null)
            {
                if (action.ExternActionType == ExternAction.ExternActionTypeVal.DedicatedAppLaunch)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Update the last seen information labels
        /// </summary>
        private void UpdateLastSeenStatus()
        {
            if ((this.Device.LastSeenInfo != null))
            {
                // A missing location name becomes empty. BuildLastSeenInfoText is told whether a
                // location is present, so the info text can change with it.
                this.LastSeenLocationLinkText = this.Device.LastSeenInfo.Item3 != null ? this.Device.LastSeenInfo.Item3 : string.Empty;             
                this.LastSeenInfoText = this.stringBuilder.BuildLastSeenInfoText(this.Device.LastSeenInfo.Item1, !string.IsNullOrEmpty(this.LastSeenLocationLinkText));
            }
            else
            {
                // With no last-seen data both texts are cleared, so old values from another device
                // do not remain.
                this.LastSeenLocationLinkText = string.Empty;
                this.LastSeenInfoText = string.Empty;
            }
        }

        /// <summary>
        /// Method which gets called when internet connection is lost and  when Ah apps gets changed
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">EventArgs</param>
        private void ApplicationsChanged(object sender, EventArgs e)
        {
            // Both handlers run on the dispatcher. The UI handler's list is rebuilt before
            // LoadApplications refills the two collections.
            this.pageUtils.Dispatcher.BeginInvoke(() =>
                {
                    this.uiHandler.RebuildAppList();
                    this.LoadApplications();
                });
        }

        /// <summary>
        /// Called when installed applications status is changed
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">EventArgs</param>
        private void InstalledApplicationsChanged(object sender, EventArgs e)
        {
            this.pageUtils.Dispatcher.BeginInvoke(() =>
            {
                // This is the single retry requested by AutolaunchDefaultApp when the installed
                // list was empty. An empty URI sends it straight to the default app search.
                if (this.waitForInstalledApps)
                {
                    this.waitForInstalledApps = false;
                    this.AutolaunchDefaultApp(string.Empty);
                }

                this.uiHandler.RebuildAppList();
                this.LoadApplications();
            });
        }

        /// <summary>
        /// Loads the supported applications
        /// </summary>
        private void LoadApplications()
        {
            // Both lists are cleared before the null check, so a page without a device shows no
            // apps at all.
            this.InstalledCompatibleApplications.Clear();
            this.NotInstalledCompatibleApplications.Clear();

            if (this.Device == null)
            {
                return;
            }

            ObservableCollection<IMarketplaceApplication> allCompatibleApps = this.appManager.GetCompatibleApplications(this.Device.Capabilities);

            if (allCompatibleApps != null)
            {
                foreach (IMarketplaceApplication compatible in allCompatibleApps)
                {
                    // The installed list is locked through its SyncRoot for each lookup. The lock
                    // is released between apps, so the list may change in between.
                    lock (this.appManager.InstalledApplications.SyncRoot)
                    {
                        // Installed and compatible apps are paired by IdHash. Each compatible app
                        // lands in exactly one of the two collections.
                        IPackage installed = this.appManager.InstalledApplications.Where((IPackage app) => app.IdHash == compatible.IdHash).FirstOrDefault();

                        if (installed != null)
                        {
                            this.InstalledCompatibleApplications.Add(new Tuple<IMarketplaceApplication, IPackage>(compatible, installed));
                        }
                        else
                        {
                            this.NotInstalledCompatibleApplications.Add(compatible);
                        }
                    }
                }
            }

            ExternAction externAction = this.GetCurrentDeviceConfig().GetExternAction();

            if (externAction != null && externAction.ExternActionType == ExternAction.ExternActionTypeVal.DedicatedAppLaunch)
            {
                if (!string.IsNullOrEmpty(externAction.ExternActionValue))
                {
                    lock (this.appManager.InstalledApplications.SyncRoot)
                    {
                        // Shows the get-app UI when no installed package matches the configured
                        // product id. Braces are stripped from the package id and case is ignored,
                        // so an id "{ab-1}" matches a configured "AB-1" and hides it.
                        this.IsGetAppUIVisible = 0 == this.appManager.InstalledApplications.Where((IPackage app) => app.ProductId.Replace("{", string.Empty).Replace("}", string.Empty).Equals(externAction.ExternActionValue, StringComparison.InvariantCultureIgnoreCase)).Count();
                    }
                }
            }

            // Every app-related property is re-raised here, because all of them read the
            // collections just rebuilt.
            this.NotifyPropertyChanged(() => this.IsMoreCompatibleApplicationsAvailable);
            this.NotifyPropertyChanged(() => this.CompatibleApplicationsInstalled);
            this.NotifyPropertyChanged(() => this.IsCompatibleAppsPanelVisible);
            this.NotifyPropertyChanged(() => this.IsNoCompatibleAppsPanelVisible);
            this.NotifyPropertyChanged(() => this.InstalledApplicationDownloadStatus);
            this.NotifyPropertyChanged(() => this.GetAppsHyperlinkText);
            this.NotifyPropertyChanged(() => this.ApplicationDownloadStatus);
            this.NotifyPropertyChanged(() => this.ProgressBarText);
            this.NotifyPropertyChanged(() => this.IsProgressBarVisible);
        }

        /// <summary>
        /// Set the application bar visibility based on the selected pivot.
        /// </summary>
        /// <param name="selectedIndex">Selected index</param>
        private void SetApplicationBarVisibilityBasedOnPivot(int selectedIndex)
        {
            // Example: root frame visible and pivot 0 shows the bar. Pivot 1, or a hidden root
            // frame after an app launch, hides it.
            this.ApplicationBar.IsVisible = this.IsRootFrameVisible && selectedIndex == 0;
        }

        /// <summary>
        /// Method to check whether to navigate back or not
        /// </summary>
        private void CanGoBackToMainpage()
        {
            // A page reached from a tile has no useful back entry, so it goes to the main page and
            // drops the current entry instead of going back.
            if ((!this.isTileLaunched) && this.pageUtils.NavigationService.CanGoBack)
            {
                this.pageUtils.NavigationService.GoBack();
            }
            else
            {
                this.pageUtils.NavigationService.Navigate("/Views/MainPage.xaml");
                this.pageUtils.NavigationService.RemoveBackEntry();
            }
        }

        /// <summary>
        /// Method to setup the application bar
        /// </summary>
        /// <param name="pinButton">Pin application bar item</param>
        /// <param name="disAndConnectMenuItem">Disconnect/Connect menu item</param>
        /// <param name="renameMenuItem">Rename menu item</param>
        /// <param name="resetMenuItem">Reset menu item</param>
        /// <param name="removeMenuItem">Remove menu item</param>
        /// <param name="helpMenuItem">Help menu item</param>
        private void SetupApplicationBar(IApplicationBarIconButton pinButton, IApplicationBarMenuItem disAndConnectMenuItem, IApplicationBarMenuItem renameMenuItem, IApplicationBarMenuItem resetMenuItem, IApplicationBarMenuItem removeMenuItem, IApplicationBarMenuItem helpMenuItem)
        {
            //// Ensures that the application bar stays hidden while the training dialog doesn't
            this.pageUtils.ApplicationBar.IsVisible = false;

            // Pin the Device button
            pinButton.Text = Nokia.DeviceHub.L10n.Resx.AppResources.NLNokiaDeviceHubPinAppBarButtonText;
            // The pin button creates a start tile for whatever Device is current when the button
            // is tapped.
            pinButton.IconUri = new Uri("/Assets/Icons/appbar.pinto.start.png", UriKind.Relative);
            this.pageUtils.ApplicationBar.Buttons.Add(pinButton);

            pinButton.Click += (sender, e) =>
            {
                this.shellTileManager.CreateTileFor(this.Device);
            };

            // Disconnect/Connect menu item button
            disAndConnectMenuItem.Text = Nokia.DeviceHub.L10n.Resx.AppResources.NLNokiaDeviceHubDisconnectAppBarText;
            this.pageUtils.ApplicationBar.MenuItems.Add(disAndConnectMenuItem);
            this.disAndConnectMenuItem.Click += this.DisAndConnectMenuItem_Click;

            // Rename menu item button
            renameMenuItem.Text = Nokia.DeviceHub.L10n.Resx.AppResources.NLNokiaDeviceHubRenameAppBarText;
            this.pageUtils.ApplicationBar.MenuItems.Add(renameMenuItem);
            renameMenuItem.Click += (sender, e) =>
            {
                this.pageUtils.NavigationService.Navigate("/Views/RenameDevicePage.xaml");
            };

            // Reset device
            resetMenuItem.Text = Nokia.DeviceHub.L10n.Resx.AppResources.NLNokiaDeviceHubResetAppBarText;
            this.pageUtils.ApplicationBar.MenuItems.Add(resetMenuItem);
            // Reset starts disabled. UpdateResetMenuItem enables it only for a Paired device.
            this.resetMenuItem.IsEnabled = false; // Block reset functionality when not connected
            
            resetMenuItem.Click += async (sender, e) =>
            {
                // Nothing happens unless the confirmation dialog returns OK.
                var result = this.appNotifications.LaunchResetConfirmationDialog();

                if (result == MessageBoxResult.OK)
                {
                    LocalizationHelperForTileUpdater.SetLocalizedString(this.updateTileHelper);
                    var notificationDevice = this.uiHandler.NotificationDevice;
                    if (notificationDevice != null)
                    {
                        // The notification device, if one is present, is restored to factory
                        // settings and awaited before the device is reset through the resetter.
                        await notificationDevice.RestoreFactorySettingsAsync();
                    }
                    
                    this.deviceResetter.ResetDevice(this.Device, this.updateTileHelper);
                    this.CanGoBackToMainpage();
                }
            };

            // Remove device
            removeMenuItem.Text = Nokia.DeviceHub.L10n.Resx.AppResources.NLNokiaDeviceHubRemoveAppBarText;
            this.pageUtils.ApplicationBar.MenuItems.Add(removeMenuItem);

            removeMenuItem.Click += (sender, e) =>
            {
                MessageBoxResult result = this.appNotifications.LaunchRemoveConfirmationDialog(this.currentDevice.Nickname);

                if (result == MessageBoxResult.OK)
                {
                    // The device is forgotten first, then its tile is deleted, and the app tile is
                    // refreshed with the remaining devices before leaving the page.
                    this.deviceManager.ForgetDevice(this.Device);
                    this.shellTileManager.DeleteTileIfExistsFor(this.Device);
                    this.updateTileHelper.UpdateTileForApp(null, this.deviceManager.Devices);
                    this.CanGoBackToMainpage();
                }
            };

            // Help menu item button
            helpMenuItem.Text = Nokia.DeviceHub.L10n.Resx.AppResources.NLNokiaDeviceHubHelpAppBarText;
            this.pageUtils.ApplicationBar.MenuItems.Add(helpMenuItem);

            helpMenuItem.Click += (sender, e) =>
            {
                // Without a configuration the help item does nothing. Otherwise the browser opens
                // the configuration's care link, which must be an absolute URI.
                DeviceConfiguration configuration = this.GetCurrentDeviceConfig();

                if (configuration != null)
                {
                    GearAccessory gear = new GearAccessory(this.Device);
                    string selectedDeviceType = string.IsNullOrEmpty(gear.GetGearAccessoryType()) ? this.Device.Type.ToString() : gear.GetGearAccessoryType();
                    this.analytics.LogUserActivity("NokiaCareLinkSelected", new Dictionary<string, string> { { "DeviceType", selectedDeviceType } });

                    this.webBrowserTask.Uri = new Uri(configuration.GetCareLinkInfo(), UriKind.Absolute);
                    this.webBrowserTask.Show();
                }
            };
        }

        /// <summary>
        /// Gets called when disconnect button in the app bar is clicked
        /// </summary>
        /// <param name="sender">sender parameter</param>
        /// <param name="e">e parameter</param>
        private async void DisAndConnectMenuItem_Click(object sender, EventArgs e)
        {
            // A Paired device with a Bluetooth capability is disconnected after confirmation.
            if (this.currentDeviceGearWrapper.BluetoothCapability != null &&
            this.Device.Status == AvailabilityStatusType.Paired)
            {
                MessageBoxResult result = this.appNotifications.LaunchDisconnectConfirmationDialog(this.Device.Nickname);
                if (result == MessageBoxResult.OK)
                {
                    this.Disconnect(this.Device);
                }
            }
            else if (this.currentDeviceGearWrapper.BluetoothCapability != null &&
               (this.currentDeviceGearWrapper.BluetoothCapability.Status == AvailabilityStatusType.Available ||
               this.currentDeviceGearWrapper.BluetoothCapability.Status == AvailabilityStatusType.Unavailable))
            {
                await this.PairOrConnect(this.Device);
                // Progress is re-raised after PairOrConnect completes, so the bar reflects the
                // final status.
                this.NotifyPropertyChanged(() => this.ProgressBarText);
                this.NotifyPropertyChanged(() => this.IsProgressBarVisible);
            }
        }

        /// <summary>
        /// Method to update disconnect menu item
        /// </summary>
        private void UpdateDisAndConnectMenuItem()
        {
            // A device with no Bluetooth capability has no connect or disconnect item.
            if (this.currentDeviceGearWrapper.BluetoothCapability == null)
            {
                if (this.pageUtils.ApplicationBar.MenuItems.Contains(this.disAndConnectMenuItem))
                {
                    this.pageUtils.ApplicationBar.MenuItems.Remove(this.disAndConnectMenuItem);
                }
            }
            else
            {
                if (this.Device.Status == AvailabilityStatusType.Paired)
                {
                    this.AddDisAndConnectMenuItem(Nokia.DeviceHub.L10n.Resx.AppResources.NLNokiaDeviceHubDisconnectAppBarText);
                }
                else
                {
                    this.AddDisAndConnectMenuItem(Nokia.DeviceHub.L10n.Resx.AppResources.NLNokiaDeviceHubConnectAppBarText);
                    // The Connect item is disabled while the Bluetooth radio is off. The
                    // Disconnect branch does not change IsEnabled.
                    this.disAndConnectMenuItem.IsEnabled = this.service.BluetoothService.IsBluetoothEnabled;
                }
            }
        }

        /// <summary>
        /// Method to update the reset menu item
        /// </summary>
        private void UpdateResetMenuItem()
        {
            // The reset status is refreshed before CanBeReset is read, so the menu follows the
            // current device.
            this.deviceResetter.UpdateResetStatus(this.Device);

            if (this.Device.CanBeReset)
            {
                if (!this.pageUtils.ApplicationBar.MenuItems.Contains(this.resetMenuItem))
                {
                    // The reset item goes back into its original slot from SetupApplicationBar
                    // rather than at the end of the menu.
                    this.pageUtils.ApplicationBar.MenuItems.Insert(RESET_ITEM_INDEX, this.resetMenuItem);
                }
            }
            else
            {
                if (this.pageUtils.ApplicationBar.MenuItems.Contains(this.resetMenuItem))
                {
                    this.pageUtils.ApplicationBar.MenuItems.Remove(this.resetMenuItem);
                }
            }


            // Whether shown or not, reset is enabled only for a Paired device.
            this.resetMenuItem.IsEnabled = this.Device.Status == AvailabilityStatusType.Paired;
        }

        /// <summary>
        /// informs the associated view to update the application bar based on the status of the device
        /// </summary>
        private void UpdateApplicationBar()
        {
            //only update the application bar, when the selected device is valid;
            if (this.Device == null)
            {
                return;
            }

            // Buttons[0] is the pin button added first in SetupApplicationBar.
            if (this.pageUtils.ApplicationBar.Buttons[0] is IApplicationBarIconButton)
            {
                ((IApplicationBarIconButton)this.pageUtils.ApplicationBar.Buttons[0]).IsEnabled = (!this.Device.IsInitializing && this.Device.HasNoPinProperty() && !this.shellTileManager.TileExistsFor(this.Device));
            }

            this.UpdateDisAndConnectMenuItem();

            // Remove is blocked while the device is connecting, and for a Bluetooth device while
            // the radio is off.
            if ((this.Device.Status == AvailabilityStatusType.Connecting) || (!this.service.BluetoothService.IsBluetoothEnabled && this.Device.IsBluetoothDevice))
            {
                this.removeMenuItem.IsEnabled = false;
            }
            else
            {
                this.removeMenuItem.IsEnabled = true;
            }

            this.UpdateResetMenuItem();

            // Update help menu item enabled state
            if (!this.currentDeviceGearWrapper.IsGearAccessory() && this.pageUtils.ApplicationBar.MenuItems.Contains(this.helpMenuItem))
            {
                this.pageUtils.ApplicationBar.MenuItems.Remove(this.helpMenuItem);
            }
            else if (this.currentDeviceGearWrapper.IsGearAccessory() && !this.pageUtils.ApplicationBar.MenuItems.Contains(this.helpMenuItem))
            {
                this.pageUtils.ApplicationBar.MenuItems.Add(this.helpMenuItem);
            }

            // Re-applied last, because items added or removed above do not change the bar's
            // visibility by themselves.
            this.SetApplicationBarVisibilityBasedOnPivot(this.SelectedPivotItemIndex);
        }

        /// <summary>
        /// Method to handle device removed action
        /// </summary>
        /// <param name="sender">sender parameter</param>
        /// <param name="e">event arg parameter</param>
        private void DeviceRemoved(object sender, DeviceRemovedEventArgs e)
        {
            // Leaves the page when it has no device, or when the removed device is this one and
            // the event marks it as no longer valid.
            if (this.Device == null || (this.Device.Equals(e.Device) && !e.IsDeviceValid))
            {
                // The selection is cleared at once. The navigation itself is posted to the
                // dispatcher.
                this.contentService.SelectedDevice = null;

                this.pageUtils.Dispatcher.BeginInvoke(() =>
                {
                    this.pageUtils.NavigationService.Navigate("/Views/MainPage.xaml");
                    this.pageUtils.NavigationService.RemoveBackEntry();
                });
            }
        }

        /// <summary>
        /// Check if the device is connecting/pairing
        /// </summary>
        /// <returns>status of the device</returns>
        private bool IsDeviceConnectingOrPairing()
        {
            bool isConnecting = false;
            // Only the Connecting status counts; pairing in the base class is not checked here.
            if (this.Device != null && this.Device.Status == AvailabilityStatusType.Connecting)
            {
                isConnecting = true;
            }

            return isConnecting;
        }

        /// <summary>
        /// Autolaunch the mirror app or the default app of the device
        /// </summary>
        /// <param name="uri">the incoming uri or empty if called from the notification change event</param>
        private void AutolaunchDefaultApp(string uri)
        {
            // With no device there is neither a mirror launch nor a default app to start.
            if (this.Device == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(uri))
            {
                if (uri.Contains("/Protocol?encodedLaunchUri=devicehub-mirror%3A"))
                {
                    int sleepWaterfall = 0;
                    try
                    {
                        var version = this.service.GetServiceVersion();
                        // A major version of 0 means the service has not started yet. It is polled
                        // every 50 ms until it reports a version or the 1000 ms limit is passed.
                        // This blocks the calling thread.
                        while (version.Major == 0)
                        {
                            if (sleepWaterfall > DeviceDetailsViewModel.MAX_WAIT_SERVICE_START)
                            {
                                break;
                            }
                            sleepWaterfall += DeviceDetailsViewModel.SERVICE_WAIT_SLEEP_DURATION;
                            System.Threading.Thread.Sleep(DeviceDetailsViewModel.SERVICE_WAIT_SLEEP_DURATION);
                            version = this.service.GetServiceVersion();
                        }

                        // The app is launched and the root frame hidden only when the service came
                        // up in time. On timeout, or on any exception, the method returns without
                        // launching.
                        if (version.Major > 0)
                        {
                            this.launcher.LaunchUriByServiceAsync("app://96CFA04C-1675-4395-9708-0AC4A559BF90/_default");
                            this.launchedApp = true;
                            this.IsRootFrameVisible = false;
                        }
                    }
                    catch
                    {
                        ////Eat exception in catch.
                    }

                    // The mirror path always returns, so a mirror URI never falls through to the
                    // default app search.
                    return;
                }
            }

            int idHash = 0;
            bool defaultAppfound = false;
            string hash;
            // Scans every capability for a non-empty SelectedApp value; the last one found wins.
            // Convert.ToInt32 throws if the value is not an integer.
            foreach (var cap in this.Device.Capabilities)
            {
                if (cap.Properties.ContainsKey("SelectedApp"))
                {
                    hash = cap.Properties["SelectedApp"];
                    if (!string.IsNullOrEmpty(hash))
                    {
                        idHash = Convert.ToInt32(hash);
                        defaultAppfound = true;
                    }
                }
            }

            if (!defaultAppfound)
            {
                return;
            }

            // An empty installed list may mean it has not loaded yet. The flag makes
            // InstalledApplicationsChanged try again once.
            this.waitForInstalledApps = this.appManager.InstalledApplications.Count == 0;

            IPackage package = this.appManager.InstalledApplications.Where((IPackage app) => app.IdHash == idHash).FirstOrDefault();

            if (package != null)
            {
                // The retry flag is cleared before launching, so a later installed-list change
                // does not start the same app again.
                this.waitForInstalledApps = false;
                package.Launch(string.Empty);
                // Setting the flag keeps the root frame hidden in OnNavigatedTo and ends the
                // application when the page is left.
                this.launchedApp = true;
            }
        }
        #endregion
        #endregion
    }
}
