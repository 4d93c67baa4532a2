// Generated part of Views/GearAccessoryLauncher.xaml (what the XAML build step writes): loads the page from its .xaml and finds its named elements.
namespace Nokia.DeviceHub.Views {

    public partial class GearAccessoryLauncher : Microsoft.Phone.Controls.PhoneApplicationPage {

        internal System.Windows.Controls.Grid LayoutRoot;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.DeviceHub;component/Views/GearAccessoryLauncher.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
        }
    }
}
