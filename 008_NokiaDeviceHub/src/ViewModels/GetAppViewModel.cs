namespace Nokia.DeviceHub.ViewModels
{
    using Nokia.DeviceHub.ContentProviders;
    using Nokia.DeviceHub.ContentProviders.DeviceProperties;
    using Nokia.DeviceHub.ContentProviders.Implementation;
    using Nokia.DeviceHub.L10n.Resx;
    using Nokia.DeviceHub.Models;
    using Nokia.DeviceHub.Models.Implementation;
    using Nokia.DeviceHub.Wrappers;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// View model for the GetApp prompt.
    /// </summary>
    public class GetAppViewModel : BaseViewModel
    {
        private IApplicationManager appManager;

        private bool launchedApp;

        private IAppTerminator appTerminator;

        private IDeviceConfigurationProvider configProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetAppViewModel" /> class.
        /// </summary>
        /// <param name="inAppManager">Instance of application manager.</param>
        /// <param name="inAppTerminator">In app terminator.</param>
        /// <param name="inConfigProvider">Instance of DeviceConfigurationProvider.</param>
        public GetAppViewModel(IApplicationManager inAppManager, IAppTerminator inAppTerminator, IDeviceConfigurationProvider inConfigProvider)
        {
            this.appManager = inAppManager;
            this.appTerminator = inAppTerminator;
            this.configProvider = inConfigProvider;

            // Stays null unless a toast supplies a Marketplace action, which disables launching
            // entirely.
            DedicatedApp = null;

            this.MessageBoxMessage = String.Empty;
        }

        /// <summary>
        /// Gets or sets the dedicated app.
        /// </summary>
        public IMarketplaceApplication DedicatedApp { get; set; }

        /// <summary>
        /// Gets or sets the message written in message box prompt.
        /// </summary>
        public string MessageBoxMessage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is launch Get App Message.
        /// </summary>
        public bool LaunchGetAppMsg { get; set; }

        /// <summary>
        /// Called when view is navigated to this view model.
        /// </summary>
        /// <param name="uri">
        /// The URI of the page.
        /// </param>
        /// <param name="navigationMode">
        /// The navigation mode should one of the following -
        /// New (0) - Navigation to a new page.
        /// Back (1) - Navigation back to a previously visited page.
        /// Forward (2) - Navigation forward to a page visited previously.
        /// Refresh (3) - Page refresh.
        /// Reset (5) - Used when a user requests to clear his backstack.
        /// </param>
        /// <param name="queryString">The query string parameters.</param>
        public override void OnNavigatedTo(Uri uri, System.Windows.Navigation.NavigationMode navigationMode, IDictionary<string, string> queryString)
        {
            base.OnNavigatedTo(uri, navigationMode, queryString);

            // If user was launched from a toast, it dictates which app to check for
            if (queryString.ContainsKey("toastLaunchMac") &&
                queryString.ContainsKey("toastLaunchType"))
            {
                String deviceMac = queryString["toastLaunchMac"];
                String gearType = queryString["toastLaunchType"];

                // The same toast value is both the configuration key and the Pid filter.
                // FirstOrDefault yields null when nothing matches, so GetExternalItem must
                // tolerate a null receiver or this line throws.
                var item = configProvider.GetConfiguration(gearType).Where(c => c.Pid == gearType).FirstOrDefault().GetExternalItem();

                // If device configuration has an external description for getting apps and an external action for opening an app, get the application data.
                if (item != null && !String.IsNullOrEmpty(item.Description) && item.ExternAction != null && item.ExternAction.ExternActionType == ContentProviders.DeviceProperties.ExternAction.ExternActionTypeVal.DedicatedAppLaunch)
                {
                    // Only a Marketplace action is trusted to carry a store id; any other action
                    // type leaves DedicatedApp null and no launch is attempted.
                    this.DedicatedApp = new MarketplaceApplication { MarketplaceId = item.ExternAction.ExternActionValue };
                    this.MessageBoxMessage = Nokia.DeviceHub.Views.Utils.DeviceDetailsUIHandler.Translator.Translate(item.Description);
                }
            }

            // Checked once on arrival, then again whenever the installed list changes, so
            // installing the app from the store prompt launches it without a second tap.
            this.LaunchAppIfInstalled();
            this.appManager.InstalledApplicationsChanged += this.InstalledApplicationsChanged;
        }

        /// <summary>
        /// Called when view is navigated away from the view model.
        /// </summary>
        public override void OnNavigatedFrom()
        {
            base.OnNavigatedFrom();
            // Unsubscribe before terminating so a late list change cannot relaunch the app from a
            // page being left.
            this.appManager.InstalledApplicationsChanged -= this.InstalledApplicationsChanged;

            // The flag is cleared before Terminate so a second navigation away cannot terminate
            // twice; the companion app closes only if it actually launched something.
            if (this.launchedApp)
            {
                this.launchedApp = false;
                this.appTerminator.Terminate();
            }
        }

        /// <summary>
        /// Launch application if installed, and set flag.
        /// </summary>
        private void LaunchAppIfInstalled()
        {
            if (this.DedicatedApp != null)
            {
                IPackage app = null;
                lock (this.appManager.InstalledApplications.SyncRoot)
                {
                    // Installed product ids may carry braces while the marketplace id does not, so
                    // braces are stripped and case ignored before comparing.
                    var list = this.appManager.InstalledApplications.Where(installed => installed.ProductId.Replace("{", string.Empty).Replace("}", string.Empty).Equals(this.DedicatedApp.MarketplaceId, StringComparison.OrdinalIgnoreCase)).ToList();
                    // Set while the lock is held so the prompt flag and the chosen package come
                    // from the same snapshot of the list.
                    this.LaunchGetAppMsg = list.Count < 1;
                    if (!this.LaunchGetAppMsg)
                    {
                        app = list[0];
                    }
                }

                // Launching happens outside the lock so the installed list is not held while
                // another app starts.
                if (app != null)
                {
                    app.Launch(string.Empty);
                    this.launchedApp = true;
                }
            }
        }

        /// <summary>
        /// Event handler called when installed application list is changed.
        /// </summary>
        /// <param name="sender">The object from which the event has been raised.</param>
        /// <param name="e">Event args.</param>
        private void InstalledApplicationsChanged(object sender, EventArgs e)
        {
            this.LaunchAppIfInstalled();
        }
    }
}
