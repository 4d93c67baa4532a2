/*
 * Hosts the device details pivot page. It builds a DeviceDetailsViewModel from the application's
 * content services plus newly created launchers, tasks and app bar items, binds the page to it,
 * and exposes layout panels through IViewElements. Navigation events go to the view model and the
 * DeviceDetailsUIHandler. The page keeps the Overview and Settings pivot items in step with the
 * view model's visibility flags and splits the last-seen text around its placeholder. Leaving the
 * page, or selecting any pivot item other than index 1, cancels the running demo.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Nokia.DeviceHub.AppBLEDevices;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Common.Analytics;
using Nokia.DeviceHub.ContentProviders;
using Nokia.DeviceHub.ContentProviders.Implementation;
using Nokia.DeviceHub.Converters;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.AccessWrappers;
using Nokia.DeviceHub.Service;
using Nokia.DeviceHub.Utils;
using Nokia.DeviceHub.ViewModels;
using Nokia.DeviceHub.Views.Utils;
using Nokia.DeviceHub.Wrappers;
using WinPRTService = Nokia_DeviceHub_ServiceWinPRT;
using Microsoft.Phone.Shell;

namespace Nokia.DeviceHub.Views
{
    public partial class DeviceDetailsPage : BasePage, IViewElements
    {
        /// <summary>
        /// Created once in the constructor and used as both DataContext and ViewModel.
        /// </summary>
        private DeviceDetailsViewModel dvm = null;
        WinPRTService.IRegistryManager registryManager = null;
        private PageUtils pageUtils;
        /// <summary>
        /// Receives the selected app on navigation and is told to cancel the demo; the same
        /// instance is passed to the view model.
        /// </summary>
        DeviceDetailsUIHandler deviceDetailsUIHandler;


        /// <summary>
        /// Public fields not assigned in this class. They are read only in OnNavigatedTo, where
        /// ApplicationID goes to the UI handler together with a non-null selectedApp.
        /// </summary>
        public string ApplicationID = "";
        public IAppNotifications selectedApp = null; //is when user clicked installed apps -list in end-user page


        /// <summary>
        /// Constructor
        /// </summary>
        public DeviceDetailsPage()
        {
            InitializeComponent();
            LayoutRoot.FlowDirection = ((App)Application.Current).Flow;
            App app = (App)Application.Current;
            pageUtils = Nokia.DeviceHub.Utils.Factory.CreatePageUtilsFor(this, App.RootFrame);
            ApplicationBar = pageUtils.ApplicationBar;

            var service = app.ContentService.DeviceHubService;
            var appManager = app.ContentService.ApplicationManager;
            var contentService = app.ContentService;
            var deviceManager = app.ContentService.DeviceManager;
            var analytics = app.Analytics;
            registryManager = app.ContentService.RegistryManager;
            var btDevicePairing = app.ContentService.BluetoothDevicePairing;

            // One PIN view model instance is passed to both the pairing notifications and the
            // details view model, so both work on the same PIN entry state.
            var pinControlViewModel = new PinCodeEntryControlViewModel();


            var systemTrayVisibility = new SystemTrayVisibility();
            var pairingUI = new BluetoothPairingNotifications(pinControlViewModel, systemTrayVisibility);

            // The same launcher goes to the UI handler, the maps task and the view model.
            var dhLauncher = new DHLauncher(contentService.DeviceHubService);
            var mktPlaceLauncher = new MarketplaceLauncher(analytics);
            var notificationDeviceProvider = new NotificationDeviceProvider(app.ContentService.BackingObjectStore);

            var updateTileHelper = app.ContentService.UpdateTileHelper;

            //create static UI handler;
            deviceDetailsUIHandler = new DeviceDetailsUIHandler(service, this, appManager, registryManager, analytics,dhLauncher,mktPlaceLauncher);
           
                    
            dvm = new DeviceDetailsViewModel(new DevNullLogger(), pageUtils, service, deviceManager, appManager, contentService, deviceDetailsUIHandler, 
                analytics, pinControlViewModel, contentService.DeviceHubService, btDevicePairing,
                pairingUI, contentService.ShellTileManager, mktPlaceLauncher, 
                new UriHelper(), new ApplicationBarIconButton(), new ApplicationBarMenuItem(),
                new ApplicationBarMenuItem(), new ApplicationBarMenuItem(), new ApplicationBarMenuItem(),
                new ApplicationBarMenuItem(), UrlToBitmapImageConverterWithDownloadStatus.DownloadStatus,
                new DHShowBingMapsPlaceTask("YOUR_MAPS_APPLICATION_ID", "YOUR_MAPS_AUTHENTICATION_TOKEN", pageUtils.NavigationService, dhLauncher), new DHWebBrowserTask(),
                new L10nStringBuilder(), new AppSWNotifications(new DHMessageBox()), contentService.DeviceConfigurationProvider,
                new DHAppTerminator(), dhLauncher, contentService.DeviceResetter, updateTileHelper, notificationDeviceProvider);


            DataContext = this.dvm;

            this.ViewModel = dvm;

            // Index 1 is the Settings item while Overview is shown (see SetPivotPagesVisibility);
            // selecting any other item cancels the demo through the UI handler.
            DetailsPivot.SelectionChanged += (o, e) =>
            {
                if (DetailsPivot.SelectedIndex != 1)
                {
                    deviceDetailsUIHandler.CancelDemo();
                }

            };
        }

        /// <summary>
        /// IViewElements members that hand named XAML elements to code outside the page.
        /// </summary>
        public StackPanel SettingsListPanel
        { get { return SettingsList; } }

        public StackPanel RedirectButtonPanelRef
        { get { return RedirectButtonPanel; } }

        public Grid SettingsImageGrid
        { get { return SettingsImageList; } }

        public Grid DeviceImageGrid
        { get { return DeviceImageList; } }

        public StackPanel IconImageListPanel
        { get { return IconImageList; } }

        public DataTemplate ListPickerTemplateItem
        { get { return ListPickerItemTemplate; } }


        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // Applies the view model's current flags before subscribing, since the property
            // handler only reacts to later changes.
            SetPivotPagesVisibility();
            if (selectedApp != null)
            {
                deviceDetailsUIHandler.SetAppNotification(ApplicationID, selectedApp);
            }
            // Subscribed before dvm.OnNavigatedTo so pivot and last-seen changes raised during it
            // reach this page. OnNavigatedFrom removes the handler again so the view model stops
            // holding a reference to the page.
            dvm.PropertyChanged += ViewmodelPropertyChanged;
            dvm.OnNavigatedTo(e.Uri, e.NavigationMode, NavigationContext.QueryString);
            // Fills the last-seen texts for the state left by OnNavigatedTo, because the property
            // handler refreshes them only when the panel becomes visible.
            UpdateLastSeenInfoPanelTexts();
  
            Analytics.BeginSending();

        }



        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // Unsubscribed first, so view model changes raised while the device is released and
            // the demo cancelled do not update the page.
            dvm.PropertyChanged -= ViewmodelPropertyChanged;

            base.OnNavigatedFrom(e);
            dvm.ReleaseNotificationDevice();
            dvm.OnNavigatedFrom();
            deviceDetailsUIHandler.CancelDemo();
            
            dvm.ReleaseNotificationDevice();
        }

        /// <summary>
        /// Called whenever the user presses the hardware back button.
        /// In this method any active operation is terminated.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            dvm.OnBackKeyPress();
            base.OnBackKeyPress(e);
        }


        void SetApplicationNotification()
        {
            GearAccessory accessory = new GearAccessory(dvm.Device);
            accessory.GetBluetoothAddress();
        }

        /// <summary>
        /// Overview always sits at index 0; Settings goes to index 1, or to 0 when Overview is
        /// hidden. Example: with both flags true and neither item present, Overview is inserted at
        /// 0 and Settings at 1. If Overview is later hidden, it is removed and Settings is then
        /// looked for at index 0. Inserting only when an item is missing keeps repeated calls from
        /// adding duplicates.
        /// </summary>
        void SetPivotPagesVisibility()
        {
            int overViewIndex = 0;
            int settingsIndex = 1;
            if (dvm.IsOverviewPivotVisible)
            {
                if (!DetailsPivot.Items.Contains(OverviewPivot))
                {
                    DetailsPivot.Items.Insert(overViewIndex, OverviewPivot);
                }
            }
            else
            {
                settingsIndex = 0;
                if (DetailsPivot.Items.Contains(OverviewPivot))
                {
                    DetailsPivot.Items.RemoveAt(overViewIndex);
                }
            }
            if (dvm.IsSettingsPivotVisible)
            {
                if (!DetailsPivot.Items.Contains(SettingsPivot))
                {
                    DetailsPivot.Items.Insert(settingsIndex, SettingsPivot);
                }
            }
            else
            {
                if (DetailsPivot.Items.Contains(SettingsPivot))
                {
                    DetailsPivot.Items.RemoveAt(settingsIndex);
                }
            }
        }

        private void ViewmodelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the panel turning visible triggers a text refresh; when it is hidden, the old
            // texts stay.
            if (e.PropertyName == "IsLastSeenInfoPanelVisible" && dvm.IsLastSeenInfoPanelVisible)
            {
                // This is done inside Dispatcher because there used to be flickering when navigation to this page
                // together with main ViewModel changes caused this panel to become visible (visibility got set to
                // Collapsed and then Visible again).
                pageUtils.Dispatcher.BeginInvoke(() => { UpdateLastSeenInfoPanelTexts(); });
            }
            else if (e.PropertyName == "IsOverviewPivotVisible" || 
                e.PropertyName == "IsSettingsPivotVisible" ||
                e.PropertyName == "IsAppPivotVisible")
            {
                SetPivotPagesVisibility();
            }
        }

        /// <summary>
        /// Splits LastSeenInfoText around its {…} placeholder into the runs on either side.
        /// Example: "Seen {0} ago" gives A = "Seen" and B = "ago". Text without "{" goes whole into
        /// A with B empty, and null or empty text clears both. The location link text is set in
        /// every case.
        /// </summary>
        private void UpdateLastSeenInfoPanelTexts()
        {
            string lastSeenInfoText = dvm.LastSeenInfoText;
            if (!string.IsNullOrEmpty(lastSeenInfoText))
            {
                int i = lastSeenInfoText.IndexOf("{");
                if (i != -1)
                {
                    LastSeenTimePositionRunA.Text = lastSeenInfoText.Substring(0, i).Trim();

                    i = lastSeenInfoText.IndexOf("}");
                    LastSeenTimePositionRunB.Text = lastSeenInfoText.Substring(i + 1).Trim();
                }
                else
                {
                    LastSeenTimePositionRunA.Text = lastSeenInfoText.Trim();
                    LastSeenTimePositionRunB.Text = string.Empty;
                }
            }
            else
            {
                LastSeenTimePositionRunA.Text = string.Empty;
                LastSeenTimePositionRunB.Text = string.Empty;
            }
            PositionHyperlinkRun.Text = dvm.LastSeenLocationLinkText;
        }

        private void CompatibleAppsItemTap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            IMarketplaceApplication app = null;


            FrameworkElement senderElement = sender as FrameworkElement;
            // Taps whose element's DataContext is not an IMarketplaceApplication are ignored.
            if (senderElement.DataContext is IMarketplaceApplication)
            {
                app = senderElement.DataContext as IMarketplaceApplication;
            }

            if (app != null)
                dvm.CompatibleApplicationTap(app);

        }

        private void InstalledAppsItemTap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            Tuple<IMarketplaceApplication, IPackage> item = null;


            FrameworkElement senderElement = sender as FrameworkElement;
            if (senderElement.DataContext is Tuple<IMarketplaceApplication, IPackage>)
            {
                item = senderElement.DataContext as Tuple<IMarketplaceApplication, IPackage>;
            }

            if (item != null)
            {
                // Only the package half of the pair is passed to the view model.
                dvm.InstalledAppsItemTap(item.Item2);
            }
        }

        private void LocationHyperlinkClick(object sender, RoutedEventArgs e)
        {
            dvm.LastSeenLocationClick();
        }

        private void GetAppsHyperlinkClick(object sender, RoutedEventArgs e)
        {
            // Jumps to the last pivot item, whichever that is after pivot items have been added or
            // removed.
            DetailsPivot.SelectedIndex = DetailsPivot.Items.Count - 1;
        }
    }
}
