// Generated part of WirelessChargingPlate/UserControls/SettingsControl.xaml (what the XAML build step writes): loads the page from its .xaml and finds its named elements.
namespace Nokia.DeviceHub.WirelessChargingPlate.UserControls {

    public partial class SettingsControl : System.Windows.Controls.UserControl {

        internal System.Windows.Media.Animation.Storyboard AppNotificationAppear;

        internal System.Windows.Media.Animation.Storyboard AppNotificationHide;

        internal System.Windows.Media.Animation.Storyboard TimePickerAppear;

        internal System.Windows.Media.Animation.Storyboard TimePickerHide;

        internal System.Windows.Controls.StackPanel LayoutRoot;

        internal System.Windows.Controls.Grid DeviceImage;

        internal Nokia.DeviceHub.Views.Controls.MyrskyDemoControl DemoControl;

        internal System.Windows.Controls.StackPanel LightControl;

        internal Nokia.DeviceHub.WirelessChargingPlate.UserControls.LightBrightnessControl LightBrightnessControl;

        internal System.Windows.Controls.TextBlock TurnLightOnTextBlock;

        internal System.Windows.Controls.TextBlock NotConnectedTextBlock;

        internal System.Windows.Controls.ContentControl ControlContainer;

        internal Microsoft.Phone.Controls.ToggleSwitch BatteryNotificationToggle;

        internal Microsoft.Phone.Controls.ToggleSwitch AppNotificationToggle;

        internal Nokia.DeviceHub.WirelessChargingPlate.UserControls.ApplicationNotificationList ApplicationNotificationList;

        internal Microsoft.Phone.Controls.ToggleSwitch NightModeToggle;

        internal System.Windows.Controls.Grid TimePickerContainer;

        internal Microsoft.Phone.Controls.TimePicker StartTimePicker;

        internal Microsoft.Phone.Controls.TimePicker EndTimePicker;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.DeviceHub;component/WirelessChargingPlate/UserControls/SettingsControl.xaml", System.UriKind.Relative));
            this.AppNotificationAppear = ((System.Windows.Media.Animation.Storyboard)(this.FindName("AppNotificationAppear")));
            this.AppNotificationHide = ((System.Windows.Media.Animation.Storyboard)(this.FindName("AppNotificationHide")));
            this.TimePickerAppear = ((System.Windows.Media.Animation.Storyboard)(this.FindName("TimePickerAppear")));
            this.TimePickerHide = ((System.Windows.Media.Animation.Storyboard)(this.FindName("TimePickerHide")));
            this.LayoutRoot = ((System.Windows.Controls.StackPanel)(this.FindName("LayoutRoot")));
            this.DeviceImage = ((System.Windows.Controls.Grid)(this.FindName("DeviceImage")));
            this.DemoControl = ((Nokia.DeviceHub.Views.Controls.MyrskyDemoControl)(this.FindName("DemoControl")));
            this.LightControl = ((System.Windows.Controls.StackPanel)(this.FindName("LightControl")));
            this.LightBrightnessControl = ((Nokia.DeviceHub.WirelessChargingPlate.UserControls.LightBrightnessControl)(this.FindName("LightBrightnessControl")));
            this.TurnLightOnTextBlock = ((System.Windows.Controls.TextBlock)(this.FindName("TurnLightOnTextBlock")));
            this.NotConnectedTextBlock = ((System.Windows.Controls.TextBlock)(this.FindName("NotConnectedTextBlock")));
            this.ControlContainer = ((System.Windows.Controls.ContentControl)(this.FindName("ControlContainer")));
            this.BatteryNotificationToggle = ((Microsoft.Phone.Controls.ToggleSwitch)(this.FindName("BatteryNotificationToggle")));
            this.AppNotificationToggle = ((Microsoft.Phone.Controls.ToggleSwitch)(this.FindName("AppNotificationToggle")));
            this.ApplicationNotificationList = ((Nokia.DeviceHub.WirelessChargingPlate.UserControls.ApplicationNotificationList)(this.FindName("ApplicationNotificationList")));
            this.NightModeToggle = ((Microsoft.Phone.Controls.ToggleSwitch)(this.FindName("NightModeToggle")));
            this.TimePickerContainer = ((System.Windows.Controls.Grid)(this.FindName("TimePickerContainer")));
            this.StartTimePicker = ((Microsoft.Phone.Controls.TimePicker)(this.FindName("StartTimePicker")));
            this.EndTimePicker = ((Microsoft.Phone.Controls.TimePicker)(this.FindName("EndTimePicker")));
        }
    }
}
