namespace Nokia.DeviceHub.Views
{
    using System;
    using System.Windows;
    using System.Windows.Navigation;
    using Microsoft.Phone.Controls;
    using Nokia.DeviceHub;
    using Nokia.DeviceHub.L10n.Resx;
    using Nokia.DeviceHub.ViewModels;
    
    /// <summary>
    /// Location selection page at the end of the First Time Use
    /// </summary>
    public partial class FueLocationPage : BasePage
    {
        private LocationViewModel lvm;
        
        /// <summary>
        /// Constructs a new instance of the FueLocationPage
        /// </summary>
        public FueLocationPage()
        {
            this.InitializeComponent();
            this.LayoutRoot.FlowDirection = ((App)Application.Current).Flow;
            // The page utils must exist before the view model, which takes them along with the
            // stored data and the hub service. The application bar comes from the same utils.
            var pageUtils = DeviceHub.Utils.Factory.CreatePageUtilsFor(this, App.RootFrame);
            this.ApplicationBar = pageUtils.ApplicationBar;
            var cs = ((App)Application.Current).ContentService;
            this.lvm = new LocationViewModel(pageUtils, cs.DataStorage, cs.DeviceHubService);
            // The same view model serves as binding source and as the BasePage ViewModel.
            this.DataContext = this.lvm;
            this.ViewModel = lvm;
        }

        /// <summary>
        /// On naviage to event handler
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // needs to be called before accessing any query params
            base.OnNavigatedTo(e);

            // forward the event to the view model
            lvm.OnNavigatedTo(e.Uri, e.NavigationMode, this.NavigationContext.QueryString);
        }
        
        /// <summary>
        /// Called when the previous button is clicked
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Not used</param>
        private void PreviousButtonClick(object sender, RoutedEventArgs e)
        {
            // Goes back through the journal. Arriving from FTUPage, this returns to its third
            // step.
            this.NavigationService.GoBack();
        }
        
        /// <summary>
        /// Called when the next button is clicked
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Not used</param>
        private void NextButtonClick(object sender, RoutedEventArgs e)
        {
            // Continues the first-use flow on FueExitPage.
            this.NavigationService.Navigate(new Uri("/Views/FueExitPage.xaml", UriKind.Relative));
        }
    }
}
