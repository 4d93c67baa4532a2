namespace Nokia.DeviceHub.ViewModels
{
    using System;
    using Nokia.DeviceHub.ContentProviders;
    using Nokia.DeviceHub.ContentProviders.Implementation;
    using Nokia.DeviceHub.L10n.Resx;
    using Nokia.DeviceHub.Service;
    using Nokia.DeviceHub.Utils;

    /// <summary>
    /// View model for Location page.
    /// </summary>
    public class LocationViewModel : BaseViewModel
    {
        private PageUtils pageUtils;

        private IDataStorage dataStorage;

        /// <summary>
        /// Instance of IDeviceHubService.
        /// </summary>
        private IDeviceHubService service;

        /// <summary>
        /// Initializes a new instance of the <see cref="LocationViewModel"/> class.
        /// </summary>
        /// <param name="inPageUtils">A reference of PageUtils.</param>
        /// <param name="inDataStorage">A reference of IDataStorage.</param>
        /// <param name="inService">A reference of the IDeviceHubService.</param>
        public LocationViewModel(PageUtils inPageUtils, IDataStorage inDataStorage, IDeviceHubService inService)
        {
            this.pageUtils = inPageUtils;
            this.dataStorage = inDataStorage;
            this.service = inService;
            // This page shows no application bar, so it is hidden when the view model is built.
            this.SetupApplicationBar();
        }

        /// <summary>
        /// Gets or sets a value indicating whether location usage is allowed.
        /// </summary>
        public bool IsLocationUsageAllowed
        {
            get
            {
                // An empty or missing value means the user has never chosen; the default is
                // written back so later reads agree with it.
                var settingValue = this.dataStorage.LoadKey("UseLocation");

                if (string.IsNullOrEmpty(settingValue))
                {
                    settingValue = SettingsKeys.UseLocationDefaultSetting;
                    this.dataStorage.StoreKey("UseLocation", settingValue);
                }

                // The stored text must be "True" or "False" in any case; anything else makes
                // bool.Parse throw.
                var boolValue = bool.Parse(settingValue);
                // Reading the setting also pushes it into the service, so the service follows
                // storage even if nothing ever called the setter.
                if (boolValue != this.service.IsLocationUsageEnabled)
                {
                    this.service.IsLocationUsageEnabled = boolValue;
                }

                return boolValue;
            }

            set
            {
                // Stored as bool.ToString, giving "True" or "False", which the getter parses back.
                this.dataStorage.StoreKey("UseLocation", value.ToString());

                // The service is only assigned on a real change, avoiding redundant updates on the
                // service side.
                if (value != this.service.IsLocationUsageEnabled)
                {
                    this.service.IsLocationUsageEnabled = value;
                }

                // The toggle text depends on this value, so both notifications are raised
                // together.
                this.NotifyPropertyChanged("IsLocationUsageAllowed");
                this.NotifyPropertyChanged("LocationToggleContent");
            }
        }

        /// <summary>
        /// Gets the text of the location toggle.
        /// </summary>
        public string LocationToggleContent
        {
            get 
            {
                if (this.IsLocationUsageAllowed)
                {
                    return AppResources.NLNokiaDeviceHubLocationOnToggleText;
                }

                return AppResources.NLNokiaDeviceHubLocationOffToggleText;
            }
        }

        /// <summary>
        /// Gets the ServiceTermslink.
        /// </summary>
        public string ServiceTermslink
        {
            get 
            {
                return "http://www.microsoft.com/mobile/serviceterms"; 
            }
        }

        /// <summary>
        /// Gets the PrivacyPolicylink.
        /// </summary>
        public string PrivacyPolicylink
        {
            get
            {
                return "http://www.microsoft.com/mobile/privacypolicy";
            }
        }

        /// <summary>
        /// Executed when the instance has been navigated to.
        /// </summary>
        /// <param name="uri">The Uri of the page.</param>
        /// <param name="navigationMode">The navigation mode.</param>
        /// <param name="queryString">Query string parameters.</param>
        public override void OnNavigatedTo(Uri uri, System.Windows.Navigation.NavigationMode navigationMode, System.Collections.Generic.IDictionary<string, string> queryString)
        {
            base.OnNavigatedTo(uri, navigationMode, queryString);
            // Re-raising on arrival makes the view re-read storage and resync the service in case
            // the setting changed elsewhere.
            this.NotifyPropertyChanged("IsLocationUsageAllowed");
        }

        /// <summary>
        /// Setup the application bar.
        /// </summary>
        private void SetupApplicationBar()
        {
            this.pageUtils.ApplicationBar.IsVisible = false;
        }
    }
}
