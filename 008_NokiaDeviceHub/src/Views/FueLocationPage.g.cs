// Generated part of Views/FueLocationPage.xaml (what the XAML build step writes): loads the page from its .xaml and finds its named elements.
namespace Nokia.DeviceHub.Views {

    public partial class FueLocationPage : Nokia.DeviceHub.Views.BasePage {

        internal System.Windows.Controls.Grid LayoutRoot;

        internal System.Windows.Controls.TextBlock LocationPrompt;

        internal System.Windows.Controls.TextBlock LocationText;

        internal Microsoft.Phone.Controls.ToggleSwitch LocationToggle;

        internal System.Windows.Controls.Button previousButton;

        internal System.Windows.Controls.Button nextButton;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.DeviceHub;component/Views/FueLocationPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.LocationPrompt = ((System.Windows.Controls.TextBlock)(this.FindName("LocationPrompt")));
            this.LocationText = ((System.Windows.Controls.TextBlock)(this.FindName("LocationText")));
            this.LocationToggle = ((Microsoft.Phone.Controls.ToggleSwitch)(this.FindName("LocationToggle")));
            this.previousButton = ((System.Windows.Controls.Button)(this.FindName("previousButton")));
            this.nextButton = ((System.Windows.Controls.Button)(this.FindName("nextButton")));
        }
    }
}
