// Generated part of WirelessChargingPlate/UserControls/LightBrightnessControl.xaml (what the XAML build step writes): loads the page from its .xaml and finds its named elements.
namespace Nokia.DeviceHub.WirelessChargingPlate.UserControls {

    public partial class LightBrightnessControl : System.Windows.Controls.UserControl {

        internal System.Windows.Controls.Grid LayoutRoot;

        internal Microsoft.Phone.Controls.ListPicker ListPicker;

        internal Microsoft.Phone.Controls.ListPickerItem High;

        internal Microsoft.Phone.Controls.ListPickerItem Medium;

        internal Microsoft.Phone.Controls.ListPickerItem Low;

        internal Microsoft.Phone.Controls.ListPickerItem Off;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.DeviceHub;component/WirelessChargingPlate/UserControls/LightBrightnessControl.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.ListPicker = ((Microsoft.Phone.Controls.ListPicker)(this.FindName("ListPicker")));
            this.High = ((Microsoft.Phone.Controls.ListPickerItem)(this.FindName("High")));
            this.Medium = ((Microsoft.Phone.Controls.ListPickerItem)(this.FindName("Medium")));
            this.Low = ((Microsoft.Phone.Controls.ListPickerItem)(this.FindName("Low")));
            this.Off = ((Microsoft.Phone.Controls.ListPickerItem)(this.FindName("Off")));
        }
    }
}
