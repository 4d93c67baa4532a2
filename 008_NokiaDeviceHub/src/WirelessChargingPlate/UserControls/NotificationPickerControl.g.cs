// Generated part of WirelessChargingPlate/UserControls/NotificationPickerControl.xaml (what the XAML build step writes): loads the page from its .xaml and finds its named elements.
namespace Nokia.DeviceHub.WirelessChargingPlate.UserControls {

    public partial class NotificationPickerControl : System.Windows.Controls.UserControl {

        internal System.Windows.Controls.Grid LayoutRoot;

        internal Nokia.DeviceHub.Converters.BoolToHighlightBrushConverter ToHighlightBrushConverter;

        internal System.Windows.Controls.Grid ContentPanel;

        internal System.Windows.Controls.ScrollViewer ScrollViewer;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.DeviceHub;component/WirelessChargingPlate/UserControls/NotificationPickerControl.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.ToHighlightBrushConverter = ((Nokia.DeviceHub.Converters.BoolToHighlightBrushConverter)(this.FindName("ToHighlightBrushConverter")));
            this.ContentPanel = ((System.Windows.Controls.Grid)(this.FindName("ContentPanel")));
            this.ScrollViewer = ((System.Windows.Controls.ScrollViewer)(this.FindName("ScrollViewer")));
        }
    }
}
