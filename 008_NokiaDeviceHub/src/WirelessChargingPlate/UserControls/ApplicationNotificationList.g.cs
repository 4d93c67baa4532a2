// Generated part of WirelessChargingPlate/UserControls/ApplicationNotificationList.xaml (what the XAML build step writes): loads the page from its .xaml and finds its named elements.
namespace Nokia.DeviceHub.WirelessChargingPlate.UserControls {

    public partial class ApplicationNotificationList : System.Windows.Controls.UserControl {

        internal System.Windows.Controls.UserControl UserControl;

        internal System.Windows.Controls.ItemsControl ItemsControl;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.DeviceHub;component/WirelessChargingPlate/UserControls/ApplicationNotificationList.xaml", System.UriKind.Relative));
            this.UserControl = ((System.Windows.Controls.UserControl)(this.FindName("UserControl")));
            this.ItemsControl = ((System.Windows.Controls.ItemsControl)(this.FindName("ItemsControl")));
        }
    }
}
