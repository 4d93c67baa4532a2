// Generated part of Views/GetAppPage.xaml (what the XAML build step writes): loads the page from its .xaml and finds its named elements.
namespace Nokia.DeviceHub.Views {

    public partial class GetAppPage : Nokia.DeviceHub.Views.BasePage {

        internal System.Windows.Controls.Grid LayoutRoot;

        internal System.Windows.Controls.TextBlock LoadingText;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.DeviceHub;component/Views/GetAppPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.LoadingText = ((System.Windows.Controls.TextBlock)(this.FindName("LoadingText")));
        }
    }
}
