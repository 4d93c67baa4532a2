// Generated part of Views/Controls/PinCodeEntryControl.xaml (what the XAML build step writes): loads the page from its .xaml and finds its named elements.
namespace Nokia.DeviceHub.Views.Controls {

    public partial class PinCodeEntryControl : System.Windows.Controls.UserControl {

        internal System.Windows.Controls.Grid LayoutRoot;

        internal System.Windows.Controls.TextBlock ConnectHeader;

        internal System.Windows.Controls.TextBox PinEntryTextBox;

        internal System.Windows.Controls.Button OkButton;

        internal System.Windows.Controls.Button CancelButton;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.DeviceHub;component/Views/Controls/PinCodeEntryControl.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.ConnectHeader = ((System.Windows.Controls.TextBlock)(this.FindName("ConnectHeader")));
            this.PinEntryTextBox = ((System.Windows.Controls.TextBox)(this.FindName("PinEntryTextBox")));
            this.OkButton = ((System.Windows.Controls.Button)(this.FindName("OkButton")));
            this.CancelButton = ((System.Windows.Controls.Button)(this.FindName("CancelButton")));
        }
    }
}
