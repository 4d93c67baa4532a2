// Generated part of Views/WirelessChargingPlatePage.xaml (what the XAML build step writes): loads the page from its .xaml and finds its named elements.
namespace Nokia.DeviceHub.Views {

    public partial class WirelessChargingPlatePage : Microsoft.Phone.Controls.PhoneApplicationPage {

        internal System.Windows.Controls.Grid LayoutRoot;

        internal System.Windows.Controls.ProgressBar RefreshProgressBar;

        internal Nokia.DeviceHub.WirelessChargingPlate.UserControls.NotificationPickerControl NotificationPicker;

        internal Microsoft.Phone.Controls.PivotItem OverviewItem;

        internal Nokia.DeviceHub.WirelessChargingPlate.UserControls.OverviewControl OverviewControl;

        internal Microsoft.Phone.Controls.PivotItem SettingsItem;

        internal Nokia.DeviceHub.WirelessChargingPlate.UserControls.SettingsControl SettingsControl;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.DeviceHub;component/Views/WirelessChargingPlatePage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.RefreshProgressBar = ((System.Windows.Controls.ProgressBar)(this.FindName("RefreshProgressBar")));
            this.NotificationPicker = ((Nokia.DeviceHub.WirelessChargingPlate.UserControls.NotificationPickerControl)(this.FindName("NotificationPicker")));
            this.OverviewItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("OverviewItem")));
            this.OverviewControl = ((Nokia.DeviceHub.WirelessChargingPlate.UserControls.OverviewControl)(this.FindName("OverviewControl")));
            this.SettingsItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("SettingsItem")));
            this.SettingsControl = ((Nokia.DeviceHub.WirelessChargingPlate.UserControls.SettingsControl)(this.FindName("SettingsControl")));
        }
    }
}
