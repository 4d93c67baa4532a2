// Generated part of WirelessChargingPlate/UserControls/OverviewControl.xaml (what the XAML build step writes): loads the page from its .xaml and finds its named elements.
namespace Nokia.DeviceHub.WirelessChargingPlate.UserControls {

    public partial class OverviewControl : System.Windows.Controls.UserControl {

        internal System.Windows.Controls.Grid LayoutRoot;

        internal System.Windows.Controls.Grid DeviceImage;

        internal System.Windows.Controls.TextBlock ConnectionStatus;

        internal System.Windows.Controls.TextBlock AdditionalStatus;

        internal System.Windows.Controls.StackPanel LastSeenStackPanel;

        internal System.Windows.Documents.Run LastSeenStatus;

        internal System.Windows.Documents.Run LastSeenMapLink;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.DeviceHub;component/WirelessChargingPlate/UserControls/OverviewControl.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.DeviceImage = ((System.Windows.Controls.Grid)(this.FindName("DeviceImage")));
            this.ConnectionStatus = ((System.Windows.Controls.TextBlock)(this.FindName("ConnectionStatus")));
            this.AdditionalStatus = ((System.Windows.Controls.TextBlock)(this.FindName("AdditionalStatus")));
            this.LastSeenStackPanel = ((System.Windows.Controls.StackPanel)(this.FindName("LastSeenStackPanel")));
            this.LastSeenStatus = ((System.Windows.Documents.Run)(this.FindName("LastSeenStatus")));
            this.LastSeenMapLink = ((System.Windows.Documents.Run)(this.FindName("LastSeenMapLink")));
        }
    }
}
