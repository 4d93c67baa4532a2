namespace Nokia.DeviceHub.Views
{
    using System.Windows;
    using Microsoft.Phone.Controls;
    using Nokia.DeviceHub;
    using Nokia.DeviceHub.ViewModels;
    
    /// <summary>
    /// Settings page for Device Hub allowing the customer to set his current location
    /// </summary>
    public partial class SettingsPage : BasePage
    {
        private LocationViewModel lvm;
        
        /// <summary>
        /// Constructs a new instance of the SettingsPage
        /// </summary>
        public SettingsPage()
        {
            // The view model and application bar are set up before InitializeComponent here, the
            // reverse of FueLocationPage, though both build the same LocationViewModel.
            var pageUtils = DeviceHub.Utils.Factory.CreatePageUtilsFor(this, App.RootFrame);
            this.ApplicationBar = pageUtils.ApplicationBar;
            var cs = ((App)Application.Current).ContentService;
            this.lvm = new LocationViewModel(pageUtils, cs.DataStorage, cs.DeviceHubService);
            this.DataContext = this.lvm;
            this.ViewModel = lvm;
            
            this.InitializeComponent();
            this.LayoutRoot.FlowDirection = ((App)Application.Current).Flow;
        }
    }
}
