namespace Nokia.DeviceHub.Views
{
    using Microsoft.Phone.Controls;
    using System;
    using System.Windows;
    using System.Windows.Navigation;

    /// <summary>
    /// Page that loads when the device can not be found
    /// </summary> 
    public partial class CantFindPage : BasePage
    {
        private Nokia.DeviceHub.ViewModels.CantFindViewModel cvm;

        /// <summary>
        /// constructor
        /// </summary>
        public CantFindPage()
        {
            this.InitializeComponent();

            this.LayoutRoot.FlowDirection = ((App)Application.Current).Flow;

            // The view model gets page utilities for this page and the root frame, NFC support
            // info, and a launcher and service built on the same DeviceHubService instance.
            ViewModels.CantFindViewModel cvm = new ViewModels.CantFindViewModel(
                DeviceHub.Utils.Factory.CreatePageUtilsFor(this, App.RootFrame),
                new DeviceHub.Utils.NfcSupportInfo(),
                new Wrappers.DHLauncher(((App)Application.Current).ContentService.DeviceHubService),
                ((App)Application.Current).ContentService.DeviceHubService);
            // It is stored as the base page's ViewModel, as the binding context, and in a field so
            // the navigation and toggle handlers can reach it.
            this.ViewModel = cvm;
            this.DataContext = cvm;

            this.cvm = cvm;

        }

        /// <summary>
        /// Called when this page has been navigated to
        /// </summary>
        /// <param name="e">Provides info about navigation</param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // The URI, navigation mode and query string are forwarded so the view model can react
            // to how the page was opened.
            cvm.OnNavigatedTo(e.Uri, e.NavigationMode, this.NavigationContext.QueryString);
        }

        /// <summary>
        /// Overridden method that is called just after the user navigates from current page
        /// Used to inform the device for application close event.
        /// </summary>
        /// <param name="e">navigation event args instance.</param>
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // The view model is told when the page is left, so it can act on the application close
            // event.
            cvm.OnNavigatedFrom();
        }

        /// <summary>
        ///  Called when the Bluettoth toggle is swithced On.
        /// </summary>
        /// <param name="sender">Reference to the event source</param>
        /// <param name="e">Bluetooth info</param>
        private void BtToggleOn(object sender, RoutedEventArgs e)
        {
            // The XAML ToggleSwitch Checked and Unchecked events are routed straight to the view
            // model.
            cvm.BtToggleOn();
        }

        /// <summary>
        /// Called when the Bluettoth toggle is swithced Off.
        /// </summary>
        /// <param name="sender">Reference to the event source</param>
        /// <param name="e">Bluetooth info</param>
        private void BtToggleOff(object sender, RoutedEventArgs e)
        {
            cvm.BtToggleOff();
        }
     }
}
