namespace Nokia.DeviceHub.Views
{
    using Microsoft.Phone.AccessoryManager.AbstractionLayer;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Navigation;

    using Nokia.DeviceHub.Common;
    using Nokia.DeviceHub.L10n.Resx;
    using Nokia.DeviceHub.Models.Implementation;
    using Nokia.DeviceHub.Models;
using Windows.Phone.Management.Deployment;
using System.Windows.Controls;
using Windows.ApplicationModel;
    using Windows.ApplicationModel.Background;

    /// <summary>
    /// This class is containing logic behind the AppSelectionPage XAML
    /// </summary>
    public partial class AppSelectionPage : BasePage
    {
        /// <summary>
        /// Represents the Application ID used for App Selection page
        /// </summary>
        public string appID;

        /// <summary>
        /// represents the current App Notifications type.
        /// </summary>
	    public string app;

        /// <summary>
        /// Whether to continue or not
        /// </summary>
        public static bool ignore = false;

        /// <summary>
        /// The corresponding Application to be selected
        /// </summary>
        public IAppNotifications selectedApplication = null;

        /// <summary>
        /// Stores the list of supported apps on the selected accessory
        /// </summary>
        private IDictionary<string, AppNotificationInfo> dictionary;

        /// <summary>
        ///  Stores the list of all installed packages on the device
        /// </summary>
        private IEnumerable<Windows.ApplicationModel.Package> packages;
        
        /// <summary>
        /// Stores the list of apps to filter out
        /// </summary>
        private IEnumerable<string> filterOutApps;

        /// <summary>
        /// Initializes a new instance of the AppSelectionPage class
        /// </summary>
        public AppSelectionPage()
        {
            this.InitializeComponent();
            // Page content follows the app-wide text direction so right-to-left languages mirror
            // the layout.
            this.LayoutRoot.FlowDirection = ((App)Application.Current).Flow;

            ProgressIndicator progress = new ProgressIndicator
            {
                IsVisible = true,
                IsIndeterminate = true
            };

            // The tray spinner stays visible until SetAppBinding has filled the list and hides it.
            SystemTray.SetProgressIndicator(this, progress);

            this.appSelectionList.SelectionChanged += appSelectionList_SelectionChanged;

            // Tracer
            Tracer.Trace("AppSelectionPage Ctor");
        }

        /// <summary>
        /// Gets or sets a list of apps supported by the accessory.
        /// </summary>
        public AppNotificationPickerProperties AppNotificationPickerProperties { get; set; }

        /// <summary>
        /// Gets or sets an observable collection of app notification objects.
        /// </summary>
        public ObservableCollection<IAppNotifications> AppNotifications { get; private set; }

        /// <summary>
        /// Method for displaying toast notified apps
        /// </summary>
        private void RetriveToastNotificationApps()
        {
            Tracer.Trace("RetriveToastNotificationApps");

            // The ALL mask is passed as given; GetApps follows it so the accessory manager reports
            // apps for these notification types.
            AccessoryManager.EnableAccessoryNotificationTypes(AccessoryNotificationTypes.ALL);
            dictionary = AccessoryManager.GetApps();
        }

        /// <summary>
        /// Event handler for the long list selector selection changed event
        /// </summary>
        /// <param name="sender">The long list selector</param>
        /// <param name="e">The event information</param>
        private void appSelectionList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LongListSelector selectedList = sender as LongListSelector;

            // A null selection also comes from this handler clearing SelectedItem below, so that
            // re-entry ends up navigating back. The GoBack is posted through the dispatcher rather
            // than run inside the selection change, and an InvalidOperationException (for example,
            // nothing to go back to) is swallowed.
            if (selectedList.SelectedItem == null)
            {
                this.Dispatcher.BeginInvoke(() =>
                {
                    try
                    {
                        this.NavigationService.GoBack();
                    }
                    catch (InvalidOperationException) 
                    {
                    }
                });
                return;
            }

            if (selectedList != null &&
                selectedList.SelectedItem != null)
            {
                // A pick is only recorded when the list holds more than one entry; with one entry
                // or none, selectedApplication keeps its earlier value.
                if (this.AppNotificationPickerProperties.AppNotificationsList.Count > 1)
                {
                    this.selectedApplication = selectedList.SelectedItem as AppNotifications;
                }
            }

            // Clearing the selection raises this handler again with a null item, which leads to
            // the GoBack branch above.
            selectedList.SelectedItem = null;
        }

        /// <summary>
        /// Method to handle the navigate to event from other page. Sets the necessery things..
        /// </summary>
        /// <param name="e"></param>
       async protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // A missing query key leaves the field null; "Current" is later matched against entry
            // names in SetCurrentSelection.
            this.NavigationContext.QueryString.TryGetValue("APPID", out this.appID);
            this.NavigationContext.QueryString.TryGetValue("Current", out this.app);
            Tracer.Trace("OnNavigatedToAPP ID " + this.appID + " APP " + this.app);
            try
            {
                // Registration and the accessory app list are only requested when background
                // access is not denied. Otherwise dictionary stays null and the list falls back to
                // all installed packages.
                var access = await BackgroundExecutionManager.RequestAccessAsync();
                    if (access != BackgroundAccessStatus.Denied)
                    { AccessoryManager.RegisterAccessoryApp(); this.RetriveToastNotificationApps(); }
            }
            catch (Exception ex)
            {
                // Failures are only traced so the list is still built from installed packages.
                Tracer.Trace(System.Reflection.MethodBase.GetCurrentMethod().Name + " threw an exception " + ex.Message);
            }
            // Runs whether or not the access request succeeded.
            this.SetAppBinding();         
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            DeviceDetailsPage detailsPage = e.Content as DeviceDetailsPage;
            if (detailsPage != null)
            {
                // Hands the pick back to the details page only when navigation lands there;
                // selectedApplication may be null if nothing was chosen.
                detailsPage.selectedApp = this.selectedApplication;
                detailsPage.ApplicationID = this.appID;
            }
        }
     


        /// <summary>
        /// Sets the app binding
        /// </summary>
        private void SetAppBinding()
        {
            // All installed packages are loaded every time, even when the accessory dictionary is
            // used instead.
            packages = Windows.Phone.Management.Deployment.InstallationManager.FindPackages();
            
                // The collection must be new and empty before GenerateAppNotificationList runs,
                // because that method only fills it when Count is 0.
                AppNotifications = new ObservableCollection<IAppNotifications>();
                this.AppNotificationPickerProperties = new AppNotificationPickerProperties()
                {
                    AppNotificationsList = GenerateAppNotificationList(),
                };

                // The list's ItemsSource binds to {Binding}, so this collection is what it
                // displays.
                this.DataContext = this.AppNotifications;
             
                this.appSelectionList.Visibility = Visibility.Visible;
                this.MainPanel.Visibility = Visibility.Visible;
                this.SetProgressIndicatorVisibility(false);
          
        }

        /// <summary>
        /// Sets the current application selection
        /// </summary>
        private void SetCurrentSelection()
        {
            foreach (IAppNotifications appNotificationData in this.AppNotifications)
            {
                // CompareTo throws if Name is null; a null app sorts before any name and never
                // matches.
                if (appNotificationData.Name.CompareTo(this.app) == 0)
                {
                    this.appSelectionList.SelectedItem = appNotificationData;
                    VisualStateManager.GoToState(this.appSelectionList, "Selected", true);
                }
            }
        }

        /// <summary>
        /// Method to set the progress indicator visibility
        /// </summary>
        /// <param name="value">True to show the progress bar otherwise hide it</param>
        private void SetProgressIndicatorVisibility(bool value)
        {
            SystemTray.ProgressIndicator.IsIndeterminate = value;
            SystemTray.ProgressIndicator.IsVisible = value;
        }

        #region APP_RETRIVAL
        /// <summary>
        /// Method to populate app notification list.
        /// </summary>
        /// <returns>List of IAppNotification/returns>
        public ObservableCollection<IAppNotifications> GenerateAppNotificationList()
        {
            // The list is built only once per collection; SetAppBinding creates a new, empty one
            // on each navigation.
            if (this.AppNotifications.Count == 0)
            {
                // The four fixed entries always come first with IdHash 0, 2, 3 and 4. Dynamic
                // entries start at 5 and count up in list order.
                this.AppNotifications.Add(new AppNotifications() { IdHash = "0", Name = AppResources.NLNokiaDeviceHubNoneOptionText, ImagePath = "/Assets/Icons/appbar.add.rest.png", ProductID = "0" });
                this.AppNotifications.Add(new AppNotifications() { IdHash = "2", Name = AppResources.NLNokiaDeviceHubCallsOptionText, ImagePath = "/Assets/Icons/feature.phone.png", ProductID = "{5B04B775-356B-4AA0-AAF8-6491FFEA5611}" });
                this.AppNotifications.Add(new AppNotifications() { IdHash = "3", Name = AppResources.NLNokiaDeviceHubEmailNotificationText, ImagePath = "/Assets/Icons/appbar.email.png", ProductID = "{5B04B775-356B-4AA0-AAF8-6491FFEA5614}" });
                this.AppNotifications.Add(new AppNotifications() { IdHash = "4", Name = AppResources.NLNokiaDeviceHubSMSOptionText, ImagePath = "/Assets/Icons/appbar.message.smiley.png", ProductID = "{5B04B775-356B-4AA0-AAF8-6491FFEA5610}" });
                int i = 5;
                
                
                    try
                    {
                        if (dictionary == null)
                        {                            
                            int packageCount = 0;
                            // Sorted by package name, so IdHash follows alphabetical order.
                            // Installed packages skip the filter-out list.
                            this.packages = from x in this.packages orderby x.Id.Name ascending select x;
                            foreach (Package package in packages)
                            { 
                                QueryAndUpdateNotificationPackage(i, package);
                                packageCount++;
                                i++;
                            }
                        }
                        
                        else
                        {
                            // Sorted by display name and rebuilt as a dictionary so the loop
                            // visits entries in that order. With duplicate keys, ToDictionary
                            // would throw and only the fixed entries would remain.
                            dictionary = dictionary.OrderBy(x => x.Value.Name).ToDictionary(x => x.Key, x => x.Value);

                            foreach (string key in dictionary.Keys)
                            {
                                string name = dictionary[key].Name;
                                string id = this.RemoveBrackets(dictionary[key].Id).ToLower();
                                
                                // The raw Id, including any braces, is passed on. The filter
                                // compares the exact string, case included.
                                this.QueryAndUpdateNotificationPackage(i, name, dictionary[key].Id);
                                i++;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure leaves the entries added so far in place.
                        Tracer.Trace(
                            System.Reflection.MethodBase.GetCurrentMethod().Name +
                            " threw an exception " +
                            ex.Message);
                    }
                
                // This object is replaced again by the caller's initializer in SetAppBinding, with
                // the same list.
                this.AppNotificationPickerProperties = new AppNotificationPickerProperties();
                this.AppNotificationPickerProperties.AppNotificationsList = this.AppNotifications;
            }

            return this.AppNotifications;
        }

        /// <summary>
        /// This method removes curly brackets.
        /// </summary>
        /// <param name="str">string</param>
        /// <returns>string</returns>
        private string RemoveBrackets(string str)
        {
            // For example, "{ab-cd}" becomes "ab-cd".
            return str.Replace("{", string.Empty).Replace("}", string.Empty);
        }

        /// <summary>
        /// This method will generate the AppNotification object and add it to collections
        /// Method for 8.10 where we need to query for the package to get the name
        /// </summary>
        /// <param name="hashID">Hash number</param>
        /// <param name="package">package to be updated</param>
        private void QueryAndUpdateNotificationPackage(int hashID, Package package)
        {
            string name = package.Id.Name;
            string appGuid = package.Id.ProductId;
            this.AppNotifications.Add(new AppNotifications() { IdHash = hashID.ToString(), Name = name, ProductID = appGuid });
        }

        /// <summary>
        /// This method will generate the AppNotification object and add it to collections
        /// Method for 8.10 where the name is avilable from native package call.
        /// </summary>
        /// <param name="hashID">Hash number</param>
        /// <param name="name">Name of the packages</param>
        /// <param name="appGuid">The GUID of the app</param>
        private void QueryAndUpdateNotificationPackage(int hashID, string name, string appGuid)
        {
            // Entries whose id exactly matches a filter-out string are skipped without using up
            // their IdHash number; i still advances in the caller, so gaps appear.
            if (!this.IsFilterOutApps(appGuid))
            {
                this.AppNotifications.Add(new AppNotifications() { IdHash = hashID.ToString(), Name = name, ProductID = appGuid });
                Tracer.Trace("Application Name "+name + " GUID  "+appGuid);
            }
        }

        /// <summary>
        /// This method checks if the app id fits into the filter out app list
        /// </summary>
        /// <param name="appGuid">The GUID of the app which is currently under iterator</param>
        /// <returns>True if its found otherwise false</returns>
        private bool IsFilterOutApps(string appGuid)
        {
            this.filterOutApps = new string[]
            {
                // BezelGestureApp-WVGA
                "{5b04b775-356b-4aa0-aaf8-6491ffea560a}",

                // BezelGestureApp-WXGA
                "{5b04b775-356b-4aa0-aaf8-6491ffea5646}",

                // BezelGestureApp-HD720
                "{5b04b775-356b-4aa0-aaf8-6491ffea568c}",

                // Contacts Prototype S2
                "{2c89d909-7691-4d36-a53d-b5fd425a0c19}",

                // HelloVideo-WVGA
                "{5b04b775-356b-4aa0-aaf8-6491ffea5683}",

                // NFC host card emulation DHX (WXGA)
                "{5b04b775-356b-4aa0-aaf8-6491ffea564d}",
                
                // Nokia Treasure Tag 
                "{5b04b775-356b-4aa0-aaf8-6491ffea5615}",

                // Nokia Harmony (WXGA)
                "{5b04b775-356b-4aa0-aaf8-6491ffea5633}",

                // Nokia Treasure Tag
                 "nokiacorporation.nokiatreasuretag_6d0q6r3z979nw",

                // CameraDoNotOpenApp-WVGA
                "{5b04b775-356b-4aa0-aaf8-6491ffea5686}",

                // CameraDoNotOpenApp-WXGA
                "{5b04b775-356b-4aa0-aaf8-6491ffea561b}",

                // GesturesNoSuspendApp-WVGA
                "{5b04b775-356b-4aa0-aaf8-6491ffea5660}",

                // GesturesNoSuspendApp-WXGA
                "{5b04b775-356b-4aa0-aaf8-6491ffea561e}",

                // Test app for cover sim
                "{5b04b775-356b-4aa0-aaf8-6491ffea5610}",
                
                // Device Hub custom phone
                "{5b04b775-356b-4aa0-aaf8-6491ffea5611}",
                
                //Device Hub email
                "{5B04b775-356b-4aa0-aaf8-6491ffea5614}"
           };

            // The match is ordinal and case-sensitive. Lower-case braced GUIDs only match ids
            // written the same way.
            return this.filterOutApps.Contains(appGuid);
        }
        #endregion
    }
}
