// Generated part of Views/CantFindPage.xaml (what the XAML build step writes): loads the page from its .xaml and finds its named elements.
namespace Nokia.DeviceHub.Views {

    public partial class CantFindPage : Nokia.DeviceHub.Views.BasePage {

        internal System.Windows.Controls.Grid LayoutRoot;

        internal System.Windows.Controls.Grid ContentPanel;

        internal System.Windows.Controls.StackPanel Panel;

        internal System.Windows.Controls.StackPanel BtPanel;

        internal Microsoft.Phone.Controls.ToggleSwitch BtToggle;

        internal System.Windows.Controls.StackPanel WiFiPanel;

        internal System.Windows.Controls.Button WiFiButton;

        internal System.Windows.Controls.StackPanel NfcPanel;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.DeviceHub;component/Views/CantFindPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.ContentPanel = ((System.Windows.Controls.Grid)(this.FindName("ContentPanel")));
            this.Panel = ((System.Windows.Controls.StackPanel)(this.FindName("Panel")));
            this.BtPanel = ((System.Windows.Controls.StackPanel)(this.FindName("BtPanel")));
            this.BtToggle = ((Microsoft.Phone.Controls.ToggleSwitch)(this.FindName("BtToggle")));
            this.WiFiPanel = ((System.Windows.Controls.StackPanel)(this.FindName("WiFiPanel")));
            this.WiFiButton = ((System.Windows.Controls.Button)(this.FindName("WiFiButton")));
            this.NfcPanel = ((System.Windows.Controls.StackPanel)(this.FindName("NfcPanel")));
        }
    }
}
