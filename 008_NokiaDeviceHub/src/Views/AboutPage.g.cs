// Generated part of Views/AboutPage.xaml (what the XAML build step writes): loads the page from its .xaml and finds its named elements.
namespace Nokia.DeviceHub.Views {

    public partial class AboutPage : Nokia.DeviceHub.Views.BasePage {

        internal System.Windows.Controls.Grid LayoutRoot;

        internal System.Windows.Controls.StackPanel TitlePanel;

        internal System.Windows.Controls.TextBlock ApplicationTitle;

        internal System.Windows.Controls.TextBlock PageTitle;

        internal System.Windows.Controls.StackPanel ContentPanel;

        internal System.Windows.Controls.TextBlock AppVersion;

        internal System.Windows.Controls.TextBlock ServiceVersion;

        internal System.Windows.Controls.TextBlock Copyright;

        internal System.Windows.Controls.TextBlock CopyrightNokia;

        internal System.Windows.Controls.TextBlock Copyright3rdParty;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.DeviceHub;component/Views/AboutPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.TitlePanel = ((System.Windows.Controls.StackPanel)(this.FindName("TitlePanel")));
            this.ApplicationTitle = ((System.Windows.Controls.TextBlock)(this.FindName("ApplicationTitle")));
            this.PageTitle = ((System.Windows.Controls.TextBlock)(this.FindName("PageTitle")));
            this.ContentPanel = ((System.Windows.Controls.StackPanel)(this.FindName("ContentPanel")));
            this.AppVersion = ((System.Windows.Controls.TextBlock)(this.FindName("AppVersion")));
            this.ServiceVersion = ((System.Windows.Controls.TextBlock)(this.FindName("ServiceVersion")));
            this.Copyright = ((System.Windows.Controls.TextBlock)(this.FindName("Copyright")));
            this.CopyrightNokia = ((System.Windows.Controls.TextBlock)(this.FindName("CopyrightNokia")));
            this.Copyright3rdParty = ((System.Windows.Controls.TextBlock)(this.FindName("Copyright3rdParty")));
        }
    }
}
