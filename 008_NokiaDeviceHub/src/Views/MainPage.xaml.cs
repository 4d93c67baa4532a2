/*
 * Hosts the device hub's main screen. The constructor takes shared services from the application's
 * content service, builds a MainViewModel around them, and exposes that model as data context,
 * view model and a page resource. Navigation events are forwarded to the view model. On back
 * navigation the page also restarts analytics sending and reloads the device list. Jump list
 * events on the nearby devices list lock and unlock list updates, and the tap and menu handlers
 * pass the tapped device, app or menu header to the view model.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using Nokia.DeviceHub.ContentProviders;
using Nokia.DeviceHub.ContentProviders.Implementation;
using Microsoft.Phone.Controls;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Service;
using Nokia.DeviceHub.ViewModels;
using Nokia.DeviceHub.Utils;
namespace Nokia.DeviceHub.Views
{
    public partial class MainPage : BasePage
    {
        #region View model

        /// <summary>
        /// Created in the constructor and released in Dispose, which sets it to null; the
        /// navigation, jump list and tap handlers use it without a null check.
        /// </summary>
        MainViewModel vm;

        #endregion
        #region Constructor

        // Constructor

        public MainPage()
        {
            this.ApplicationBar = (((App)Application.Current).ContentService).ApplicationBar();

            var pageUtils = DeviceHub.Utils.Factory.CreatePageUtilsFor(this, App.RootFrame);
            var discoverer = ((App)Application.Current).ContentService.Discoverer;
            var deviceManager = ((App)Application.Current).ContentService.DeviceManager;
            var applicationManager = ((App)Application.Current).ContentService.ApplicationManager;
            var contentService = ((App)Application.Current).ContentService;
            var bluetoothDevicePairing = ((App)Application.Current).ContentService.BluetoothDevicePairing;
            // The same pin code view model and tray visibility instances go both to the view model
            // and to BluetoothPairingNotifications, so both work on one shared state.
            var pinCodeEntryControls = new PinCodeEntryControlViewModel();
            var systemTrayVisibility = new SystemTrayVisibility();
            var updateTileHelper = ((App)Application.Current).ContentService.UpdateTileHelper;
            vm = new MainViewModel(
                new DevNullLogger(), 
                    pageUtils, 
                    discoverer, 
                    deviceManager, 
                    applicationManager, 
                    contentService, 
                    pinCodeEntryControls,
                    contentService.DeviceHubService,
                    bluetoothDevicePairing,
                    new BluetoothPairingNotifications(pinCodeEntryControls, systemTrayVisibility),
                    contentService.ShellTileManager,
                    contentService.DevicePageLauncher,
                    new MarketplaceLauncher(((App)Application.Current).Analytics), 
                    contentService.NPSFeedbackLauncher,
                    new ApplicationBarIconButton(),
                    new ApplicationBarMenuItem(),
                    new ApplicationBarMenuItem(),
                    new ApplicationBarMenuItem(),
                    Converters.UrlToBitmapImageConverterWithDownloadStatus.DownloadStatus,
                    systemTrayVisibility,
                    new AppSWNotifications(new Wrappers.DHMessageBox()),
                    ((App)Application.Current).Analytics,
                    new NetworkMonitor(new DebugLogger()),
                    new DeviceListSorter(),
                    new Wrappers.DHMarketplaceDetailTask(),
                    contentService.DeviceHubService,
                    contentService.DeviceResetter,
                    updateTileHelper);

            // These resources are added before InitializeComponent so that markup parsed there can
            // resolve their keys; the status converter receives the application manager.
            this.Resources.Add("deviceToStatusN",new Converters.DeviceToStatusStringNConverter(applicationManager, new L10nStringBuilder()));
            this.Resources.Add("statusLineOne", Utils.StatusLine.LineOne);
            this.Resources.Add("statusLineTwo", Utils.StatusLine.LineTwo);
            this.Resources.Add("MainVM", vm);
            this.DataContext = vm;
            this.ViewModel = vm;

            // LayoutRoot and NoNearbyDevicesFoundParagraph exist only after InitializeComponent,
            // so the next two lines must follow it.
            InitializeComponent();
            LayoutRoot.FlowDirection = ((App)Application.Current).Flow;	
            LocalizationHelper.GenerateParagraphContent(NoNearbyDevicesFoundParagraph);
        }

        #endregion

        #region Dispose Pattern

        /// <summary>
        /// Disposes the base first, then the view model; the null check and reset make a second
        /// call skip the view model.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing && vm != null)
            {
                vm.Dispose();
                vm = null;
            }
        }

        #endregion

        #region Naviagtion Events

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            // Removing the jump list handlers here pairs with adding them in OnNavigatedTo, so a
            // page visited many times keeps a single subscription to each event.
            this.nearbyDevicesLLS.JumpListOpening -= this.NearbyDevicesLlsJumpListOpening;
            this.nearbyDevicesLLS.JumpListClosed -= this.NearbyDevicesLlsJumpListClosed;
            base.OnNavigatedFrom(e);
            vm.OnNavigatedFrom();
        }
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // The view model receives the target URI, navigation mode and query string before the
            // jump list handlers are attached and before any device reload.
            vm.OnNavigatedTo(e.Uri, e.NavigationMode, this.NavigationContext.QueryString);

            if (e.NavigationMode == System.Windows.Navigation.NavigationMode.Back)
            {
                // Most analytics data is only sent when switching/navigating between pages (e.g. click currently not analysed unless such situation)
                // In this page, all pages would go back to this page, therefore do a kind of BeginSnapshotting here
                Analytics.BeginSending();
            }
            this.nearbyDevicesLLS.JumpListOpening += this.NearbyDevicesLlsJumpListOpening;
            this.nearbyDevicesLLS.JumpListClosed += this.NearbyDevicesLlsJumpListClosed;
            // When navigating back from another page 
            // it will re-create the list of the devices 
            if (e.NavigationMode == System.Windows.Navigation.NavigationMode.Back)
            {
                // Only back navigation reloads devices through the shared device manager; other
                // navigation modes skip the reload.
                var contentService = ((App)Application.Current).ContentService;
                var deviceManager = contentService.DeviceManager;
                deviceManager.LoadDevices();
            }
        }
        #endregion

        #region Nearby devices LLS events

        private void NearbyDevicesLlsJumpListOpening(object sender, EventArgs e)
        {
            // While the jump list is open, the view model is told not to apply updates to the
            // grouped nearby devices list; the Closed handler lifts the lock.
            this.vm.IsGroupedNearbyDevicesListLocked = true;
        }

        /// <summary>
        /// Allow new devices list update when jump list is closed 
        /// </summary>
        private void NearbyDevicesLlsJumpListClosed(object sender, EventArgs e)
        {
            this.vm.IsGroupedNearbyDevicesListLocked = false;
        }

        #endregion

        #region Tap gesture listeners

        /// <summary>
        /// Helper bool that prevents multiple simultaeneous Tap events
        /// </summary>
        private Boolean tapBeingHandled = false;

        /// <summary>
        /// Runs on the UI thread, so a second tap arriving while DeviceTapped is still awaited sees
        /// the flag set and is dropped. Any exception from the cast or from DeviceTapped is
        /// swallowed by the empty catch, and the finally block clears the flag in every case.
        /// </summary>
        private async void StackPanel_Tap(object sender, GestureEventArgs e)
        {
            // Ignore if another Tap event is already being handled
            if (tapBeingHandled)
                return;

            tapBeingHandled = true;
            try
            {
                try
                {
                    IDevice device = null;

                    var stackPanel = sender as StackPanel;
                    // Taps whose data context is not a device do nothing.
                    if (stackPanel.DataContext is IDevice)
                    {
                        device = (stackPanel.DataContext as IDevice);
                        await this.vm.DeviceTapped(device);
                    }
                }
                catch
                {
                }
            }
            finally
            {
                // Allow next tap event to be handled
                tapBeingHandled = false;
            }
        }


        #endregion


        private void MenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            IDevice device = null;
            var menuItem = sender as MenuItem;
            // The header text doubles as the action name given to MenuAction, so the action passed
            // depends on the displayed header.
            var name = menuItem.Header.ToString();

            Tracer.Trace(">>MainPage: MenuItem_Click" + name);

            if (menuItem.DataContext is IDevice)
            {
                device = menuItem.DataContext as IDevice;
            }
            if (device != null)
            {
                vm.MenuAction(device, name);
            }
        }

        private void CompatibleAppsItem_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            IMarketplaceApplication app = null;

            var tappedItem = sender as FrameworkElement;
            // Items whose data context is not a marketplace application are ignored.
            if (tappedItem.DataContext is IMarketplaceApplication)
            {
                app = tappedItem.DataContext as IMarketplaceApplication;
                this.vm.ApplicationTapped(app);
            }
        }

        private void CantFindHyperlinkClick(object sender, RoutedEventArgs e)
        {
            this.vm.CantFindTapped();
        }
    }
}
