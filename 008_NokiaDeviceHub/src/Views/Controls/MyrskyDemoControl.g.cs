// Generated part of Views/Controls/MyrskyDemoControl.xaml (what the XAML build step writes): loads the page from its .xaml and finds its named elements.
namespace Nokia.DeviceHub.Views.Controls {

    public partial class MyrskyDemoControl : System.Windows.Controls.UserControl {

        internal System.Windows.Controls.Grid LayoutRoot;

        internal System.Windows.Controls.TextBlock TryBatteryText;

        internal System.Windows.Controls.Button BatteryControl;

        internal System.Windows.Controls.TextBlock TryAppsText;

        internal System.Windows.Controls.Button AppControl;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.DeviceHub;component/Views/Controls/MyrskyDemoControl.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.TryBatteryText = ((System.Windows.Controls.TextBlock)(this.FindName("TryBatteryText")));
            this.BatteryControl = ((System.Windows.Controls.Button)(this.FindName("BatteryControl")));
            this.TryAppsText = ((System.Windows.Controls.TextBlock)(this.FindName("TryAppsText")));
            this.AppControl = ((System.Windows.Controls.Button)(this.FindName("AppControl")));
        }
    }
}
