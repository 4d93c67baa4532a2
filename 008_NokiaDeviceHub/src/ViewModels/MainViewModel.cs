/*
 * Drives the main device hub page. It keeps the remembered devices and the nearby devices found by
 * discovery in bindable form, groups nearby devices by category, and turns taps and menu choices
 * into pairing, navigation, tile and reset actions. OnNavigatedTo prepares the page and subscribes
 * to the discoverer, device manager, Bluetooth service, image download status and both device
 * collections. OnNavigatedFrom removes the same handlers and lowers discovery speed, so the two
 * calls must come in pairs. Changes to the nearby collection are mirrored into
 * GroupedNearbyDevicesList, while discovery, found-state and pivot changes feed the progress bar,
 * searching text and the delayed "can't find" footer; handlers that may run off the UI thread hand
 * their work to the page dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Phone.Shell;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Common.Analytics;
using Nokia.DeviceHub.ContentProviders;
using Nokia.DeviceHub.Factory;
using Nokia.DeviceHub.L10n.Resx;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.Implementation;
using Nokia.DeviceHub.Service;
using Nokia.DeviceHub.Utils;
using Nokia.DeviceHub.Wrappers;

namespace Nokia.DeviceHub.ViewModels
{
    /// <summary>
    /// View model for the main page, built on PairingConnectingViewModel for Bluetooth pairing and
    /// connecting; its constructor-time discoverer subscription and held references are released
    /// only by Dispose.
    /// </summary>
    public class MainViewModel : PairingConnectingViewModel, IDisposable
    {
        /// <summary>
        /// Bindable holder for the visibility of the list footer with the "can't find your device"
        /// link. The timer callback, the pivot handling and CantFindTapped all set IsVisible.
        /// </summary>
        public class FooterObject : DHObject
        {
            private bool isVisible;

            public bool IsVisible
            {
                get { return isVisible; }
                set { SetProperty(ref isVisible, value); }
            }

        }
        /// <summary>
        /// One-shot timer that shows the footer after CannotFindDeviceTimeout milliseconds with no
        /// nearby device. It is null when not running, and only DisposeTimer clears it.
        /// </summary>
        private Timer timer;

        private const string IconPath = "/Assets/Icons/";

        private const int DeviceHubInitialVersion = 3;

        /// <summary>
        /// Pivot index of the first pivot item, the only one where the pin-to-start button is
        /// shown.
        /// </summary>
        private const int PivotRecent = 0;

        /// <summary>
        /// Default delay in milliseconds before the footer appears when no nearby device is listed;
        /// the constructor copies it into cannotFindDeviceTimeout.
        /// </summary>
        private const int TIMEOUT = 3000;

        /// <summary>
        /// Pivot index of the nearby pivot item. Only there can the progress bar show for discovery
        /// and the footer appear.
        /// </summary>
        private const int PivotNearby = 1;

        /// <summary>
        /// Wi-Fi SSID recorded in OnNavigatedFrom. On the next visit, if discovery is running and
        /// the SSID differs, nearby Wi-Fi devices are dropped; the empty value before the first
        /// navigation away skips that check.
        /// </summary>
        private string savedWiFiSSID = string.Empty;

        private int cannotFindDeviceTimeout;

        private bool disposed = false;

        private bool areDevicesFound;

        private ContentProviders.INewDeviceDiscoverer discoverer;

        private IDeviceManager deviceManager;

        private IApplicationManager appManager;

        private IDeviceRack contentService;

        private ShellTileManager shellTileManager;

        private IMarketplaceLauncher marketplaceLauncher;

        private IDevicePageLauncher devicePageLauncher;

        private INPSFeedbackLauncher npsFeedbackLauncher;

        private int selectedPivotItemIndex;

        private IImageDownloadStatus imageDownloadStatus;

        private IDeviceHubAnalytics analytics;

        private IApplicationBarMenuItem pinButton;

        private AppSWNotifications appNotifications;

        private INetworkMonitor networkMonitor;

        private DeviceListSorter deviceListSorter;

        /// <summary>
        /// Set through the public property by the view. While true, any nearby collection change
        /// sets updateDuringGroupedNearbyListLock, so one notification can be raised on unlock.
        /// </summary>
        private bool isGroupedNearbyDevicesListLocked = false;

        private bool updateDuringGroupedNearbyListLock = false;

        private IMarketplaceDetailTask marketplaceDetailTask;

        /// <summary>
        /// Keeps the app-update prompt to at most one showing per instance.
        /// </summary>
        private bool appUpdateMessageShown = false;

        private IDeviceHubService service;

        private PageUtils pageUtils;

        private IDeviceResetter deviceResetter;

        private IUpdateTileHelper updateTileHelper;

        /// <summary>
        /// Starts true until OnNavigatedTo reads the real radio state from the Bluetooth service.
        /// </summary>
        private bool bluetoothEnabled = true;

        public FooterObject ListFooterVisibility { get; set; }

        public MainViewModel(ILogger logger, PageUtils utils, ContentProviders.INewDeviceDiscoverer inDiscoverer, ContentProviders.IDeviceManager inDeviceManager, ContentProviders.IApplicationManager inAppManager, IDeviceRack inContentService, PinCodeEntryControlViewModel inPinCodeEntryControlViewModel,
            IBluetoothConnection inBluetoothConnectionHelper, IBluetoothDevicePairing inBluetoothDevicePairing, IBluetoothPairingNotifications inBluetoothPairingNotifications, ShellTileManager inShellTileMgr, IDevicePageLauncher inDevicePageLauncher, IMarketplaceLauncher inMarketplaceLauncher, INPSFeedbackLauncher inNPSLauncher,
            IApplicationBarIconButton pinButton, IApplicationBarMenuItem aboutButton, IApplicationBarMenuItem feedbackButton, IApplicationBarMenuItem settingsButton, IImageDownloadStatus inImageDownloadStatus, IShowSystemTray inSystemTray, AppSWNotifications inAppNotifications,
            IDeviceHubAnalytics inAnalytics, INetworkMonitor inNetworkMonitor, DeviceListSorter inDeviceListSorter, IMarketplaceDetailTask inMarketplaceDetailTask,
            IDeviceHubService inService, IDeviceResetter inDeviceResetter, IUpdateTileHelper inUpdateTileHelper)
            : base(logger, utils, inPinCodeEntryControlViewModel, inBluetoothConnectionHelper, inBluetoothDevicePairing, inBluetoothPairingNotifications)
        {
            // The footer object exists before any handler can touch it. The discoverer
            // subscription made below lasts until Dispose, unlike the handlers added in
            // OnNavigatedTo.
            ListFooterVisibility = new FooterObject();

            this.contentService = inContentService;
            this.discoverer = inDiscoverer;
            this.discoverer.NewDeviceDiscovered += NewDeviceDiscovered;

            this.deviceManager = inDeviceManager;
            this.appManager = inAppManager;
            this.pageUtils = utils;
            this.shellTileManager = inShellTileMgr;
            this.devicePageLauncher = inDevicePageLauncher;
            this.marketplaceLauncher = inMarketplaceLauncher;
            this.npsFeedbackLauncher = inNPSLauncher;
            // Must come after pageUtils is assigned, because SetupApplicationBar adds buttons to
            // pageUtils.ApplicationBar at once and its click handlers use shellTileManager and
            // deviceManager.
            SetupApplicationBar(pinButton, aboutButton, feedbackButton, settingsButton);
            // Devices and NearbyDevices take the collections the device manager exposes;
            // OnNavigatedTo subscribes to their CollectionChanged events.
            this.Devices = this.deviceManager.Devices;
            this.NearbyDevices = this.deviceManager.NearbyDevices;
            this.imageDownloadStatus = inImageDownloadStatus;
            this.analytics = inAnalytics;
            this.appNotifications = inAppNotifications;
            this.networkMonitor = inNetworkMonitor;
            this.deviceListSorter = inDeviceListSorter;   
            this.marketplaceDetailTask = inMarketplaceDetailTask;
            this.service = inService;
            this.deviceResetter = inDeviceResetter;
            
            // Starts empty; OnNavigatedTo replaces it with groups built from NearbyDevices.
            GroupedNearbyDevicesList = new ObservableCollection<Utils.DeviceCategoryGroup<IDevice>>();
            cannotFindDeviceTimeout = TIMEOUT;
            this.updateTileHelper = inUpdateTileHelper;

        }

        public IApplicationBar ApplicationBar
        {
            get
            {
                return this.pageUtils.ApplicationBar;
            }
        }

        protected void Feedback_Tapped(object sender, EventArgs e) {

            string ver = (from manifest in XElement.Load("WMAppManifest.xml").Descendants("App")
                                                 select manifest).SingleOrDefault().Attribute("Version").Value;

            npsFeedbackLauncher.LaunchNPS(ver, AppResources.NLNokiaDeviceHubAppNameText, AppResources.NLNokiaDeviceHubDeviceHubHeaderText);
        }

        /// <summary>
        /// A device not already in Devices is remembered and logged to analytics before its page
        /// opens. SelectedDevice on the rack is set before the page is launched.
        /// </summary>
        private void LaunchPageForDevice(IDevice device)
        {
            if (!this.Devices.Contains(device))
            {
                this.deviceManager.RememberDevice(device);
                LogAnalytics(device);
            }

            this.contentService.SelectedDevice = device;
            this.devicePageLauncher.LaunchPageFor(device);
        }

        protected override void OnDevicePaired(IDevice device)
        {
            LaunchPageForDevice(device);
        }

        /// <summary>
        /// For any result other than Accepted, queues a refresh of IsProgressBarVisible on the
        /// dispatcher.
        /// </summary>
        protected override void OnBluetoothNotificationDismissed(PinEntryControlChangedEventArgs.QueryResultType result, IDevice device)
        {
            if (result != PinEntryControlChangedEventArgs.QueryResultType.Accepted)
            {
                {
                    this.pageUtils.Dispatcher.BeginInvoke(() => this.UpdateView());
                }
            }
        }

        /// <summary>
        /// Busy changes may arrive off the UI thread, so the refresh goes through the dispatcher.
        /// </summary>
        protected override void OnBluetoothBusyChanged(bool busy)
        {
            this.pageUtils.Dispatcher.BeginInvoke(() => this.UpdateView());
        }

        /// <summary>
        /// Only IsProgressBarVisible is re-raised, because it combines the pairing state from the
        /// base class with discovery and pivot state.
        /// </summary>
        private void UpdateView()
        {
            NotifyPropertyChanged(GetPropertyName(() => this.IsProgressBarVisible));
        }

        /// <summary>
        /// Judges only by the first capability's connection-type, which must contain bluetooth or
        /// ble. A device with no capabilities makes FirstOrDefault return null, and that or any
        /// other exception while reading gives false.
        /// </summary>
        private bool IsBluetoothDevice(IDevice device)
        {
            bool retVal = false;
            try
            {
                retVal = device.Capabilities.FirstOrDefault().Properties["connection-type"].Contains("bluetooth") || device.Capabilities.FirstOrDefault().Properties["connection-type"].Contains("ble");
            }
            catch { 
            
            }
            return retVal;
        }

        #region Footer actions

        /// <summary>
        /// With at least one nearby device the footer shows at once. With none, a one-shot timer
        /// (period Timeout.Infinite) shows it after CannotFindDeviceTimeout milliseconds, 3000 by
        /// default, unless DisableCantDeviceLinkMenuItem disposes the timer first.
        /// </summary>
        private void EnableCantDeviceLinkMenuItem()
        {
            if (NearbyDevices.Count >= 1)
            {
                this.ListFooterVisibility.IsVisible = true;
            }
            else
            {
                if (NearbyDevices.Count == 0)
                {
                    timer = new Timer(CannotFindTextTimer, null, CannotFindDeviceTimeout, Timeout.Infinite);
                }

            }

        }

        /// <summary>
        /// Hides the footer and cancels any pending timer, so the footer cannot reappear later from
        /// an earlier start.
        /// </summary>
        private void DisableCantDeviceLinkMenuItem()
        {
            this.ListFooterVisibility.IsVisible = false;
            DisposeTimer();
        }

        #endregion

        private void ImageDownloadCountChanged(object sender, DownloadCountChangedEventArgs e)
        {
            NotifyPropertyChanged(GetPropertyName(() => this.IsProgressBarVisible));
        }

        /// <summary>
        /// SortedDevicesList is recomputed on each read, so raising its change makes bindings
        /// re-sort the whole list.
        /// </summary>
        private void Devices_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyPropertyChanged(GetPropertyName(() => this.IsDeviceListPopulated));
            NotifyPropertyChanged(GetPropertyName(() => this.SortedDevicesList));
        }

        /// <summary>
        /// Mirrors one added nearby device into its category group. An empty group list, as after
        /// discovery stops or the last nearby device leaves, is first rebuilt from NearbyDevices.
        /// The Contains check then keeps the device from appearing twice if the rebuild already
        /// placed it.
        /// </summary>
        private void AddDeviceToCollection(int category, IDevice device) {
            if (this.GroupedNearbyDevicesList != null && this.GroupedNearbyDevicesList.Count == 0)
            {
                ResetGroupedNearbyDevicesList();
            }
            // The category must index an existing group. With three groups, category 2 is added,
            // while category 5 is dropped and breaks into an attached debugger.
            if (category < this.GroupedNearbyDevicesList.Count)
            {
                // The group's SyncRoot serialises this check-and-add against
                // RemoveDeviceFromCollection, which takes the same lock.
                lock (this.GroupedNearbyDevicesList[category].SyncRoot)
                {
                    if (!this.GroupedNearbyDevicesList[category].Contains(device))
                    {
                        this.GroupedNearbyDevicesList[category].Add(device);
                        NotifyPropertyChanged(GetPropertyName(() => this.GroupedNearbyDevicesList));
                    }
                }
            }
            else {
                if (Debugger.IsAttached)
                {
                    Debugger.Break();
                }
            }
        }

        /// <summary>
        /// Removes the device from its group under the group lock. When NearbyDevices is empty, all
        /// groups are cleared, which makes the next add rebuild them. Errors are traced and
        /// swallowed, with a debugger break when one is attached.
        /// </summary>
        private void RemoveDeviceFromCollection(int category, IDevice device) {
            try
            {
                if (category < this.GroupedNearbyDevicesList.Count)
                {
                    lock (this.GroupedNearbyDevicesList[category].SyncRoot)
                    {
                        this.GroupedNearbyDevicesList[category].Remove(device);
                    }
                    if (NearbyDevices.Count == 0)
                    {
                        this.GroupedNearbyDevicesList.Clear();
                    }
                    NotifyPropertyChanged(GetPropertyName(() => this.GroupedNearbyDevicesList));

                }
            }
            catch (Exception exc) {
                if (Debugger.IsAttached)
                {
                    Debugger.Break();
                }
                Tracer.Trace("Exception " + exc.Message, TRACE_ZONE.ERROR);
            }
        }

        /// <summary>
        /// Keeps GroupedNearbyDevicesList in step with NearbyDevices. Only the first item of
        /// NewItems or OldItems is mirrored, its category taken from MapDeviceTypeToCategory.
        /// Replace becomes a remove of the old item followed by an add of the new, and other
        /// actions such as Reset leave the groups unchanged.
        /// </summary>
        private void NearbyDevices_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:

                        AddDeviceToCollection((int)Utils.DeviceCategoryGroup<IDevice>.MapDeviceTypeToCategory(((IDevice)e.NewItems[0]).Type), e.NewItems[0] as IDevice);

                    break;

                    case NotifyCollectionChangedAction.Remove:

                        RemoveDeviceFromCollection((int)DeviceCategoryGroup<IDevice>.MapDeviceTypeToCategory(((IDevice)e.OldItems[0]).Type), e.OldItems[0] as IDevice);

                    break;
                    case NotifyCollectionChangedAction.Replace:

                        RemoveDeviceFromCollection((int)DeviceCategoryGroup<IDevice>.MapDeviceTypeToCategory(((IDevice)e.OldItems[0]).Type), e.OldItems[0] as IDevice);
                        AddDeviceToCollection((int)DeviceCategoryGroup<IDevice>.MapDeviceTypeToCategory(((IDevice)e.NewItems[0]).Type), e.NewItems[0] as IDevice);

                    break;

                }
            }
            catch {
                // Failures are traced and not rethrown, so the lock bookkeeping and found-state
                // refresh below still run.
                Tracer.Trace("Collection changed exception", TRACE_ZONE.ERROR);
            }
            // Records that the grouped list changed while locked, so unlocking raises a single
            // GroupedNearbyDevicesList notification.
            if (IsGroupedNearbyDevicesListLocked)
            {
                updateDuringGroupedNearbyListLock = true;
            }

            UpdateDevicesFound();
        }

        /// <summary>
        /// Reads SelectedPivotItemIndex rather than the argument; both callers pass that same
        /// value. On the first pivot the footer is hidden and the pin button restored when no app
        /// tile exists. On the nearby pivot the pin button is removed and the bar minimised.
        /// </summary>
        private void SelectedPivotItemUpdated(int selectedIndex)
        {
            if (SelectedPivotItemIndex == PivotRecent)
            {
                DisableCantDeviceLinkMenuItem(); // pinToStart menu button exists only in one of the pivot items, so menu items are shared among pivot items 
                if (!shellTileManager.TileExistsForApp() && !ApplicationBar.Buttons.Contains(pinButton)) // show Pin to start only if it's not there yet (i.e. it was hided)
                {
                    ApplicationBar.Buttons.Insert(0, pinButton);
                    ApplicationBar.Mode = ApplicationBarMode.Default;
                }
            }

            if (SelectedPivotItemIndex == PivotNearby)
            {
                this.ApplicationBar.Buttons.Remove(this.pinButton);
                pageUtils.ApplicationBar.Mode = ApplicationBarMode.Minimized;

                // The footer path starts only while discovery runs or devices are already found;
                // with discovery stopped and nothing found, the footer is left as it is.
                if (!IsNotDiscoveringAndNoDevicesFound)
                {
                    EnableCantDeviceLinkMenuItem();
                }
            }
        }

        public void ApplicationTapped(IMarketplaceApplication app)
        {
            if (app != null)
            {
                this.marketplaceLauncher.ShowInMarketplace(app);
            }
        }

        /// <summary>
        /// Setting the current value does nothing. Going from true to false after a missed update
        /// clears that flag and raises GroupedNearbyDevicesList once.
        /// </summary>
        public bool IsGroupedNearbyDevicesListLocked
        {
            get
            {
                return isGroupedNearbyDevicesListLocked;
            }
            set
            {
                if (isGroupedNearbyDevicesListLocked != value)
                {
                    isGroupedNearbyDevicesListLocked = value;
                    if (!(value) && updateDuringGroupedNearbyListLock)
                    {
                        updateDuringGroupedNearbyListLock = false;
                        NotifyPropertyChanged(GetPropertyName(() => GroupedNearbyDevicesList));
                    }
                }
            }
        }

        /// <summary>
        /// ResetGroupedNearbyDevicesList replaces this collection as a whole, so bindings must
        /// follow property change notifications, not only collection events.
        /// </summary>
        public ObservableCollection<Utils.DeviceCategoryGroup<IDevice>> GroupedNearbyDevicesList
        {
            get;
            private set;
        }

        /// <summary>
        /// Deferred OrderBy over Devices with deviceListSorter as the comparer, so each enumeration
        /// sorts the current contents.
        /// </summary>
        public IEnumerable<IDevice> SortedDevicesList
        {
            get
            {
                return this.Devices.OrderBy(dev => dev, this.deviceListSorter);
            }
        }

        /// <summary>
        /// Only a real change updates the application bar and footer and re-raises
        /// IsProgressBarVisible, which depends on the pivot.
        /// </summary>
        public int SelectedPivotItemIndex
        {
            get
            {
                return selectedPivotItemIndex;
            }
            set {

                if (SetProperty(ref selectedPivotItemIndex, value))
                {
                    SelectedPivotItemUpdated(value);
                    NotifyPropertyChanged(GetPropertyName(() => this.IsProgressBarVisible));
                }
            }
        }

        public bool BluetoothEnabled
        {
            get { return this.bluetoothEnabled; }
            set
            {
                SetProperty(ref this.bluetoothEnabled, value);
            }
        }

        /// <summary>
        /// True while pairing or connecting, or while discovery runs with no nearby device on the
        /// nearby pivot. Example: discovering, no devices and pivot 1 gives true; the same state on
        /// pivot 0 gives false unless pairing or connecting.
        /// </summary>
        public bool IsProgressBarVisible
        {
            get
            {
                return (IsPairingOrConnecting || (this.IsDiscovering && !this.AreDevicesFound && this.selectedPivotItemIndex == PivotNearby));
            }
        }

        public bool IsDeviceListPopulated
        {
            get
            {
                return ((this.Devices != null) && (this.Devices.Count > 0));
            }
        }

        /// <summary>
        /// Returns the searching message until a nearby device is found, then an empty string.
        /// </summary>
        public string SearchingText
        {
            get
            {
                if (!AreDevicesFound)
                {
                    return AppResources.NLNokiaDeviceHubSearchingMessageText;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// True only when discovery has stopped and no nearby device was found.
        /// </summary>
        public bool IsNotDiscoveringAndNoDevicesFound
        {
            get
            {
                return !(this.IsDiscovering || this.AreDevicesFound);
            }
        }

        /// <summary>
        /// Reads false once Dispose has cleared the discoverer.
        /// </summary>
        public bool IsDiscovering
        {
            get
            {
                return this.discoverer != null ? this.discoverer.IsDiscovering : false;
            }
        }

        /// <summary>
        /// Delay in milliseconds used as the footer timer's due time; a new value applies only to
        /// timers started afterwards.
        /// </summary>
        public int CannotFindDeviceTimeout
        {
            get
            {
                return cannotFindDeviceTimeout;
            }
            set
            {
                if (cannotFindDeviceTimeout != value)
                {
                    cannotFindDeviceTimeout = value;
                }
            }
        }

        /// <summary>
        /// Dependent properties are re-raised only when the value actually changes.
        /// </summary>
        public bool AreDevicesFound
        {
            get
            {
                return areDevicesFound;
            }
            set
            {
                if (SetProperty(ref areDevicesFound, value))
                {
                    NotifyPropertyChanged(GetPropertyName(() => this.IsNotDiscoveringAndNoDevicesFound));
                    NotifyPropertyChanged(GetPropertyName(() => this.SearchingText));
                }
            }
        }

        public void CantFindTapped()
        {
            this.ListFooterVisibility.IsVisible = false;
            this.pageUtils.NavigationService.Navigate("/Views/CantFindPage.xaml");
        }

        /// <summary>
        /// Bluetooth devices that are neither paired nor connected go through pairing or connecting
        /// first. All other devices, including paired Bluetooth ones, open their page directly, and
        /// a null device is ignored.
        /// </summary>
        public async Task DeviceTapped(IDevice device)
        {
            if (device != null)
            {
                if (IsBluetoothDevice(device) && device.Status != AvailabilityStatusType.Paired && device.Status != AvailabilityStatusType.Connected)
                {
                    var status = await PairOrConnectToDevice(device);

                    // Launch page if either last pairing/connect message was success or device was already in device list
                    if (status == PairConnectStatus.StartedConnecting || this.Devices.Contains(device))
                    {
                        LaunchPageForDevice(device);
                    }
                }
                else
                {
                    // Non-bluetooth device
                    LaunchPageForDevice(device);
                }
            }
        }

        /// <summary>
        /// Refreshes the progress bar once the pairing or connect attempt completes, then hands its
        /// status back to DeviceTapped.
        /// </summary>
        private async Task<PairConnectStatus> PairOrConnectToDevice(IDevice device)
        {
            var status = await this.PairOrConnect(device);

            UpdateView();

            return status;
        }

        /// <summary>
        /// The action is the localized menu text compared against resource strings, so callers must
        /// pass the exact displayed label. An action that matches none does nothing.
        /// </summary>
        public void MenuAction(IDevice device, string action)
        {
            #region Menus
            if (action == AppResources.NLNokiaDeviceHubRenamePopupText)
            {
                this.contentService.SelectedDevice = device;
                this.pageUtils.NavigationService.Navigate("/Views/RenameDevicePage.xaml");
            }

            else if (action == AppResources.NLNokiaDeviceHubPinToStartPopupText)
            {
                this.shellTileManager.CreateTileFor(device);
            }

            else if (action == AppResources.NLNokiaDeviceHubResetPopupText)
            {
                // Reset runs only after the user confirms with OK.
                MessageBoxResult result = appNotifications.LaunchResetConfirmationDialog();
                if (result == MessageBoxResult.OK)
                {
                    //Localization helper for the TIleUpdater
                    LocalizationHelperForTileUpdater.SetLocalizedString(updateTileHelper);
                    this.deviceResetter.ResetDevice(device, updateTileHelper);
                }
            }

            else if (action == AppResources.NLNokiaDeviceHubRemovePopupText)
            {
                // After confirmation the device is forgotten and its tile deleted if present, then
                // the app tile is refreshed with the remaining devices.
                MessageBoxResult result = appNotifications.LaunchRemoveConfirmationDialog(device.Nickname);
                if (result == MessageBoxResult.OK)
                {
                    this.deviceManager.ForgetDevice(device);
                    shellTileManager.DeleteTileIfExistsFor(device);
                    this.updateTileHelper.UpdateTileForApp(null, this.deviceManager.Devices);
                }
            }

            // Should not be available for devices that are not paired or connected
            else if (action == AppResources.NLNokiaDeviceHubDisconnectPopupText)
            {
                MessageBoxResult result = appNotifications.LaunchDisconnectConfirmationDialog(device.Nickname);
                if (result == MessageBoxResult.OK)
                {
                    this.Disconnect(device);
                }
            }
            #endregion
        }

        /// <summary>
        /// Sets up the page on each visit: prunes the back stack, resets Wi-Fi state, rebuilds
        /// groups, speeds up discovery and subscribes handlers. OnNavigatedFrom removes the same
        /// six handlers, so the two calls must stay paired or handlers are added twice.
        /// </summary>
        public override void OnNavigatedTo(Uri uri, NavigationMode navigationMode, IDictionary<string, string> queryString)
        {
            Tracer.Trace("MainViewModel.OnNavigatedTo");
            base.OnNavigatedTo(uri, navigationMode, queryString);

            // Returning from the device details page or a page under /Pages/ removes that page's
            // back entry, so Back from here skips it.
            if (this.pageUtils.NavigationService.IsPreviousPage("/Views/DeviceDetailsPage.xaml") || this.pageUtils.NavigationService.IsPreviousPage("/Pages/"))
            {
                this.pageUtils.NavigationService.RemoveBackEntry();
            }
            else if (this.pageUtils.NavigationService.IsPreviousPage("/Views/FueLocationPage.xaml"))
            {
                if (this.pageUtils.NavigationService.CanGoBack)
                {
                    this.pageUtils.NavigationService.RemoveBackEntry();
                }
                if (this.pageUtils.NavigationService.CanGoBack)
                {
                    this.pageUtils.NavigationService.RemoveBackEntry();
                }
                this.SelectedPivotItemIndex = PivotNearby;
            }

           

            // The count is reset before subscribing; OnNavigatedFrom removes the handler again.
            this.imageDownloadStatus.Reset();
            this.imageDownloadStatus.DownloadCountChanged += ImageDownloadCountChanged;

            // With discovery stopped, stale nearby devices are cleared and remembered Wi-Fi
            // devices are marked offline.
            if (!this.discoverer.IsDiscovering)
            {
                NearbyDevices.Clear();
                MakeWiFiDeviceCapabilitiesOffline();
            }
            else
            {
                // With discovery running, a change of Wi-Fi network since the last visit drops
                // nearby Wi-Fi devices; an empty saved SSID, as on the first visit, skips this.
                if (!string.IsNullOrWhiteSpace(savedWiFiSSID)
                    && savedWiFiSSID != networkMonitor.ConnectedWiFiNetworkSSID)
                {
                    ClearNearbyWiFiDevices();
                    MakeWiFiDeviceCapabilitiesOffline();
                }
            }

            // Groups are rebuilt only after the nearby list has been pruned above, and before the
            // pivot state is applied.
            this.ResetGroupedNearbyDevicesList();

            SelectedPivotItemUpdated(SelectedPivotItemIndex);

            this.discoverer.SetDiscoverySpeed(DiscoverySpeed.HighSpeed);
            this.discoverer.PropertyChanged += this.DiscovererPropertyChanged;
            UpdateDevicesFound();


            NotifyPropertyChanged(GetPropertyName(() => this.IsNotDiscoveringAndNoDevicesFound));
            NotifyPropertyChanged(GetPropertyName(() => this.IsDiscovering));
            NotifyPropertyChanged(GetPropertyName(() => this.IsProgressBarVisible));
            NotifyPropertyChanged(GetPropertyName(() => this.IsDeviceListPopulated));
            NotifyPropertyChanged(GetPropertyName(() => this.SortedDevicesList));

            // Under the Devices lock, each remembered device becomes pinnable only when it has no
            // pin property and no existing tile, and its reset status is refreshed.
            lock (this.deviceManager.Devices.SyncRoot)
            {
                foreach (IDevice device in this.deviceManager.Devices)
                {
                    device.CanBePinned = device.HasNoPinProperty() && !this.shellTileManager.TileExistsFor(device);

                    this.deviceResetter.UpdateResetStatus(device);
                }
            }

            this.UpdateApplicationBar();

            // Checked here on every visit and again whenever the device manager reports an
            // AppOutOfDate change.
            this.CheckAppUpdate();

            BluetoothEnabled = service.BluetoothService.IsBluetoothEnabled;
            this.deviceManager.PropertyChanged += this.DeviceManagerPropertyChanged;
            service.BluetoothService.BluetoothRadioStateChangedEvent += BluetoothService_BluetoothRadioStateChangedEvent;

            // Collection handlers are attached last, so the clearing and pruning of NearbyDevices
            // above raise no mirrored adds or removes; the rebuilt groups already reflect them.
            this.Devices.CollectionChanged += Devices_CollectionChanged;
            this.NearbyDevices.CollectionChanged += NearbyDevices_CollectionChanged;
        }

        /// <summary>
        /// Re-reads the radio state on the dispatcher so that the BluetoothEnabled change is raised
        /// on the UI thread.
        /// </summary>
        public void BluetoothService_BluetoothRadioStateChangedEvent(object sender, BluetoothRadioStateChangedEventArgs e)
        {
            this.pageUtils.Dispatcher.BeginInvoke(() =>
            {
                BluetoothEnabled = service.BluetoothService.IsBluetoothEnabled;
            });
        }

        /// <summary>
        /// Undoes OnNavigatedTo's subscriptions, cancels the footer timer, lowers discovery speed
        /// and saves the current SSID for comparison on the next visit.
        /// </summary>
        public override void OnNavigatedFrom()
        {
            base.OnNavigatedFrom();
            this.DisposeTimer();
            this.imageDownloadStatus.DownloadCountChanged -= ImageDownloadCountChanged;
            this.discoverer.PropertyChanged -= this.DiscovererPropertyChanged;
            this.deviceManager.PropertyChanged -= this.DeviceManagerPropertyChanged;
            service.BluetoothService.BluetoothRadioStateChangedEvent -= BluetoothService_BluetoothRadioStateChangedEvent;
            this.Devices.CollectionChanged -= Devices_CollectionChanged;
            this.NearbyDevices.CollectionChanged -= NearbyDevices_CollectionChanged;
            this.discoverer.SetDiscoverySpeed(DiscoverySpeed.LowSpeed);
            savedWiFiSSID = networkMonitor.ConnectedWiFiNetworkSSID;
        }

        #region Dispose

        /// <summary>
        /// Releases subscriptions and references through Dispose(true).
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        //
        // DisposeTimer: Disposes the timer if it's currently running.
        // Once disposed, the timer is permanently prevented from firing.
        //
        private void DisposeTimer()
        {
            if (timer != null)
            {
                timer.Dispose();

                timer = null;
            }
        }

        // Timer callback: display "cannot find your device" message when the timer elapses, typically 3 seconds

        void CannotFindTextTimer(Object state)
        {
            // Timer callbacks run on a thread-pool thread, so the timer is cleared here and the
            // footer change is queued to the dispatcher.
            DisposeTimer();
            this.pageUtils.Dispatcher.BeginInvoke(() =>
            {
                this.ListFooterVisibility.IsVisible = true;
            });
        }

        /// <summary>
        /// Runs once; the disposed flag makes later calls do nothing. Removes the constructor's
        /// discoverer subscription and the navigation handlers, then clears the held references and
        /// cancels the timer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!this.disposed)
                {
                    this.discoverer.NewDeviceDiscovered -= NewDeviceDiscovered;
                    this.Devices.CollectionChanged -= Devices_CollectionChanged;
                    this.NearbyDevices.CollectionChanged -= NearbyDevices_CollectionChanged;
                    this.imageDownloadStatus.DownloadCountChanged -= ImageDownloadCountChanged;
                    this.discoverer.PropertyChanged -= this.DiscovererPropertyChanged;

                    service.BluetoothService.BluetoothRadioStateChangedEvent -= BluetoothService_BluetoothRadioStateChangedEvent;

                    this.discoverer = null;
                    this.deviceManager = null;
                    this.appManager = null;
                    this.shellTileManager = null;
                    this.marketplaceLauncher = null;
                    this.npsFeedbackLauncher = null;
                    this.pageUtils = null;
                    this.contentService = null;
                    this.pageUtils = null;
                    this.devicePageLauncher = null;
                    this.imageDownloadStatus = null;

                    this.disposed = true;

                    DisposeTimer();
                }
            }
        }

        #endregion

        /// <summary>
        /// Once the app has a start tile, the pin button is removed and the bar minimised; with no
        /// stored pin button nothing happens.
        /// </summary>
        private void UpdateApplicationBar() {
            if (this.pinButton != null)
            {
                if (shellTileManager.TileExistsForApp())
                {
                    this.ApplicationBar.Buttons.Remove(pinButton);
                    pageUtils.ApplicationBar.Mode = ApplicationBarMode.Minimized;
                }
            }
        }

        private void MakeWiFiDeviceCapabilitiesOffline()
        {
            // A device counts as Wi-Fi by its first capability, but every capability whose
            // connection-type contains wifi is set to NotDiscovered. UpdateStatus then recomputes
            // the device status from its capabilities.
            ObservableCollection<IDevice> wifiDevices = new ObservableCollection<IDevice>(Devices.Where(d => IsWiFiDevice(d)).ToList());  // cast into list, collection is synced

            foreach (IDevice dev in wifiDevices)
            {
                foreach (ICapability cap in dev.Capabilities)
                {
                    if (cap.Properties["connection-type"].Contains("wifi"))
                    {
                        cap.Status = AvailabilityStatusType.NotDiscovered;  // Off line
                    }
                }

                // Updates OneAppDevice.Status
                dev.UpdateStatus();
            }

            wifiDevices.Clear();
        }

        private void ClearNearbyWiFiDevices()
        {
            // Removing through a snapshot avoids changing NearbyDevices while enumerating it. In
            // OnNavigatedTo the groups are rebuilt afterwards.
            ObservableCollection<IDevice> wifiDevices = new ObservableCollection<IDevice>(NearbyDevices.Where(d => IsWiFiDevice(d)).ToList());  // cast into list, collection is synced

            foreach (IDevice dev in wifiDevices)
            {                
                NearbyDevices.Remove(dev);
            }

            wifiDevices.Clear();
        }

        /// <summary>
        /// Like IsBluetoothDevice, looks only at the first capability and returns false when there
        /// are no capabilities or any exception occurs.
        /// </summary>
        private bool IsWiFiDevice(IDevice dev)
        {
            bool retVal = false;
            try
            {
                retVal = dev.Capabilities.FirstOrDefault().Properties["connection-type"].Contains("wifi");
            }
            catch
            {
            }
            return retVal;
        }

        private void DeviceManagerPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // Compares against the name GetPropertyName returns for the device manager's
            // AppOutOfDate.
            if (e.PropertyName == GetPropertyName(() => this.deviceManager.AppOutOfDate))
            {
                this.CheckAppUpdate();
            }
        }

        /// <summary>
        /// The flag is set before the blocking dialog, so a further AppOutOfDate notification
        /// cannot show the prompt again. Choosing OK opens the store detail page.
        /// </summary>
        private void CheckAppUpdate()
        {
            if (this.deviceManager.AppOutOfDate)
            {
                if (!this.appUpdateMessageShown)
                {
                    this.appUpdateMessageShown = true;
                    MessageBoxResult result = this.appNotifications.LaunchUpdateAppNotification();
                    if (result == MessageBoxResult.OK)
                    {
                        this.marketplaceDetailTask.Show();
                    }
                }
            }
        }

        private void DiscovererPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The whole check runs on the dispatcher. The incoming name is compared with that of
            // this class's IsDiscovering property, so it matches the discoverer's own
            // IsDiscovering change.
            this.pageUtils.Dispatcher.BeginInvoke(() =>
            {
                if (e.PropertyName == GetPropertyName(() => this.IsDiscovering))
                {
                    // When discovery stops, the nearby list is emptied and its groups are
                    // cleared.
                    if (!this.discoverer.IsDiscovering)
                    {
                        this.NearbyDevices.Clear();
                        this.GroupedNearbyDevicesList.Clear();
                        NotifyPropertyChanged(GetPropertyName(() => this.GroupedNearbyDevicesList));
                    }

                    NotifyPropertyChanged(GetPropertyName(() => this.IsNotDiscoveringAndNoDevicesFound));
                    NotifyPropertyChanged(GetPropertyName(() => this.IsDiscovering));
                    NotifyPropertyChanged(GetPropertyName(() => this.IsProgressBarVisible));
                }
            });
        }

        private void NewDeviceDiscovered(object sender, DeviceDiscoveredEventArgs e)
        {
            // Reached through the constructor-time subscription, so it also runs while the page is
            // not shown.
            UpdateDevicesFound();
        }

        /// <summary>
        /// Sets the flag at once on the calling thread, then again from the dispatcher, where the
        /// nearby count is read anew when the queued action runs.
        /// </summary>
        private void UpdateDevicesFound()
        {
            this.pageUtils.Dispatcher.BeginInvoke(() =>
            {
                this.AreDevicesFound = this.NearbyDevices.Count > 0;
            });
            this.AreDevicesFound = this.NearbyDevices.Count > 0;
        }

        /// <summary>
        /// Tags the first capability that carries analytics metadata as the root device. It then
        /// logs one DeviceAddedToMyDevices event for each such capability, all sharing one
        /// 32-character hex GUID that ties the events of this device together. The metadata
        /// dictionaries are changed in place.
        /// </summary>
        private void LogAnalytics(IDevice device)
        {
            String guid = System.Guid.NewGuid().ToString().Replace("-", String.Empty);

            IEnumerable<ICapability> capsWithAnalyticsMetadata = device.Capabilities.Where(c => c.AnalyticsMetadata.Count > 0);
            if (capsWithAnalyticsMetadata.Count() > 0)
            {
                ICapability firstCapWithAnalyticsMetadata = capsWithAnalyticsMetadata.First();
                firstCapWithAnalyticsMetadata.AnalyticsMetadata["DeviceHubRootDevice"] = "true";
            }

            foreach (ICapability cap in device.Capabilities)
            {
                if (cap.AnalyticsMetadata.Count > 0)
                {
                    cap.AnalyticsMetadata["DeviceAddedGuid"] = guid;
                    this.analytics.LogUserActivity("DeviceAddedToMyDevices", cap.AnalyticsMetadata);
                }
            }
        }

        /// <summary>
        /// Adds the pin button, then the settings, about and feedback menu items in that order. The
        /// pin button is kept so later pivot changes can remove and re-insert it.
        /// </summary>
        private void SetupApplicationBar(IApplicationBarIconButton pinButton, IApplicationBarMenuItem aboutButton, IApplicationBarMenuItem feedbackButton, IApplicationBarMenuItem settingsButton)
        {
            this.pageUtils.ApplicationBar.IsVisible = true;

            pinButton.Text = AppResources.NLNokiaDeviceHubPinAppBarButtonText;
            pinButton.IconUri = new Uri(IconPath + "appbar.pinto.start.png", UriKind.Relative);
            this.pageUtils.ApplicationBar.Buttons.Add(pinButton);
            pinButton.Click += (sender, e) =>
            {
                this.shellTileManager.CreateTileForApp(this.deviceManager.Devices, L10n.ObaResx.AppResources.NLNokiaDeviceHubConnectedStatusTileText, L10n.ObaResx.AppResources.NLNokiaDeviceHubDevicesConnectedTileText, L10n.ObaResx.AppResources.NLNokiaDeviceHubTileText);
            };
            this.pinButton = pinButton;

            settingsButton.Text = AppResources.NLNokiaDeviceHubSettingsAppBarText;
            this.pageUtils.ApplicationBar.MenuItems.Add(settingsButton);
            settingsButton.Click += (sender, e) =>
                {
                    this.pageUtils.NavigationService.Navigate("/Views/SettingsPage.xaml");
                };

            aboutButton.Text = AppResources.NLNokiaDeviceHubAboutAppBarText;
            this.pageUtils.ApplicationBar.MenuItems.Add(aboutButton);
            aboutButton.Click += (sender, e) =>
                {
                    this.pageUtils.NavigationService.Navigate("/Views/AboutPage.xaml");
                };

            feedbackButton.Text = AppResources.NLNokiaDeviceHubFeedbackAppBarText;
            this.pageUtils.ApplicationBar.MenuItems.Add(feedbackButton);
            feedbackButton.Click += Feedback_Tapped;
        }

        private void ResetGroupedNearbyDevicesList()
        {
            // Builds new groups from NearbyDevices keyed by device Type and swaps in the new
            // collection; the change notification lets bindings pick up the new instance.
            this.GroupedNearbyDevicesList = DeviceCategoryGroup<IDevice>.CreateGroups(this.NearbyDevices, (s) => { return s.Type; }, false);
            NotifyPropertyChanged(GetPropertyName(() => this.GroupedNearbyDevicesList));
        }
    }
}
