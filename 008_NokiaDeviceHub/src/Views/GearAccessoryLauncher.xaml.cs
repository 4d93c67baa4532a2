namespace Nokia.DeviceHub.Views
{
    using System.Windows;
    using System.Windows.Navigation;
    using Microsoft.Phone.Controls;
    using Nokia.DeviceHub;
    using Nokia.DeviceHub.Utils;
    
    /// <summary>
    /// Page that is responsible for launching Gear accessories.
    /// </summary>
    public partial class GearAccessoryLauncher : PhoneApplicationPage
    {
        /// <summary>
        /// Initializes a new instance of the GearAccessoryLauncher class.
        /// </summary>
        public GearAccessoryLauncher()
        {
            this.InitializeComponent();
            this.LayoutRoot.FlowDirection = ((App)Application.Current).Flow;
        }

        /// <summary>
        /// Called when [navigated to].
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // needs to be called before accessing any query params
            base.OnNavigatedTo(e);
            // Either key may be missing from the link. TryGetValue then leaves the string null,
            // and it is passed to LaunchAccessory as is.
            string address;
            string type;
            this.NavigationContext.QueryString.TryGetValue("bt-device-mac-address", out address);
            this.NavigationContext.QueryString.TryGetValue("DeviceType", out type);
            IRawAccessoryPageLauncher launcher = ((App)Application.Current).ContentService.DevicePageLauncher as IRawAccessoryPageLauncher;
            launcher.LaunchAccessory(address, type);
        }

        /// <summary>
        /// Called when [navigated from].
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);

            // The back stack is emptied and the app terminated, so leaving this page closes the
            // app rather than returning to an earlier page.
            while (base.NavigationService.CanGoBack)
            {
                base.NavigationService.RemoveBackEntry();
            }

            Application.Current.Terminate();
        }
    }
}
