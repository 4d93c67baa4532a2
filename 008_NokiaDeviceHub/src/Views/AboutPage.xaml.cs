/*
 * Builds the About page: mirrors the app's flow direction, creates page utilities on the root
 * frame, adopts their application bar and binds an AboutViewModel built with the DeviceHub
 * service.
 */
using System.Windows;
using Nokia.DeviceHub.Service;
using Nokia.DeviceHub.Utils;
using Nokia.DeviceHub.ViewModels;
using Microsoft.Phone.Controls;

namespace Nokia.DeviceHub.Views
{
    public partial class AboutPage : BasePage
    {
        private AboutViewModel avm = null;

        public AboutPage()
        {
            this.InitializeComponent();
            this.LayoutRoot.FlowDirection = ((App)Application.Current).Flow;

            PageUtils pageUtils = DeviceHub.Utils.Factory.CreatePageUtilsFor(this, App.RootFrame);
            IDeviceHubService deviceHubService = ((App)Application.Current).ContentService.DeviceHubService;

            this.ApplicationBar = pageUtils.ApplicationBar;

            avm = new AboutViewModel(pageUtils, deviceHubService);
            this.DataContext = avm;
            // Registering it with BasePage lets root opacity changes reach the view model.
            ViewModel = avm;
        }
    }
}
