// Generated part of Views/SettingsPage.xaml (what the XAML build step writes): loads the page from its .xaml and finds its named elements.
namespace Nokia.DeviceHub.Views {

    public partial class SettingsPage : Nokia.DeviceHub.Views.BasePage {

        internal System.Windows.Controls.Grid LayoutRoot;

        internal System.Windows.Controls.TextBlock PageTitle;

        internal System.Windows.Controls.TextBlock LocationMessage;

        internal Microsoft.Phone.Controls.ToggleSwitch LocationToggle;

        internal System.Windows.Controls.HyperlinkButton TermsOfUse;

        internal System.Windows.Controls.HyperlinkButton PrivacyPolicy;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.DeviceHub;component/Views/SettingsPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.PageTitle = ((System.Windows.Controls.TextBlock)(this.FindName("PageTitle")));
            this.LocationMessage = ((System.Windows.Controls.TextBlock)(this.FindName("LocationMessage")));
            this.LocationToggle = ((Microsoft.Phone.Controls.ToggleSwitch)(this.FindName("LocationToggle")));
            this.TermsOfUse = ((System.Windows.Controls.HyperlinkButton)(this.FindName("TermsOfUse")));
            this.PrivacyPolicy = ((System.Windows.Controls.HyperlinkButton)(this.FindName("PrivacyPolicy")));
        }
    }
}
