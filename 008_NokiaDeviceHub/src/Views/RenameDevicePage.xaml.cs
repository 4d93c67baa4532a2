/*
 * Shows the rename screen for the content service's selected device. The constructor builds a
 * RenameDeviceViewModel from shared services and two new app bar buttons, then sets it as data
 * context and view model. Pressing back cancels the rename through the view model. Arriving on the
 * page focuses the name box with the caret after the existing text.
 */
using Microsoft.Phone.Shell;
using Nokia.DeviceHub.ContentProviders;
using Nokia.DeviceHub.ViewModels;
using Nokia.DeviceHub.Utils;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Microsoft.Phone.Controls;

namespace Nokia.DeviceHub.Views
{
    /// <summary>
    /// VIEW page, Windows Phone PAGE BASE class extension  
    /// </summary>
    public partial class RenameDevicePage : BasePage
    {
        #region View model

        RenameDeviceViewModel rvm;

        #endregion

        #region Constructor

        // Constructor

        public RenameDevicePage()
        {

            // Here InitializeComponent runs first, because LayoutRoot is used on the next line.
            InitializeComponent();

            this.LayoutRoot.FlowDirection = ((App)Application.Current).Flow;	
            var pageUtils = DeviceHub.Utils.Factory.CreatePageUtilsFor(this, App.RootFrame);
            this.ApplicationBar = pageUtils.ApplicationBar;
            ContentService contentService = (((App)Application.Current).ContentService);
            IDeviceManager deviceManager = ((App)Application.Current).ContentService.DeviceManager;

            ApplicationBarIconButton toSelectDeviceButton = new ApplicationBarIconButton();
            ApplicationBarIconButton cancelRenameButton = new ApplicationBarIconButton();
            
            var updateTileHelper = (((App)Application.Current).ContentService.UpdateTileHelper);
            rvm = new RenameDeviceViewModel(pageUtils, ((App)Application.Current).Analytics, deviceManager, contentService.ShellTileManager, contentService.SelectedDevice, toSelectDeviceButton, cancelRenameButton, updateTileHelper, contentService.DeviceHubService);

            this.DataContext = rvm;
            this.ViewModel = rvm;
        }

        #endregion

        #region handled back button for cancel renaming 
        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            base.OnBackKeyPress(e);

            // The base handler runs first; e.Cancel is not set in this method, so back still
            // leaves the page after renaming is cancelled.
            rvm.CancelRenaming();
        }
        #endregion

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            this.DeviceNameTextBox.UpdateLayout();
            // Setting SelectionStart to the text length puts the caret after the current name,
            // ready to edit from its end.
            this.DeviceNameTextBox.SelectionStart = this.DeviceNameTextBox.Text.Length;
            this.DeviceNameTextBox.Focus();
        }

    }
}
