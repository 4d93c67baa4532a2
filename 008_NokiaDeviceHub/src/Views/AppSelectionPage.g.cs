// Generated part of Views/AppSelectionPage.xaml (what the XAML build step writes): loads the page from its .xaml and finds its named elements.
namespace Nokia.DeviceHub.Views {

    public partial class AppSelectionPage : Nokia.DeviceHub.Views.BasePage {

        internal Microsoft.Phone.Shell.ProgressIndicator progress;

        internal System.Windows.Controls.Grid LayoutRoot;

        internal System.Windows.Controls.Grid ContentPanel;

        internal System.Windows.VisualStateGroup CommonStates;

        internal System.Windows.VisualState Normal;

        internal System.Windows.VisualState Selected;

        internal System.Windows.Controls.StackPanel MainPanel;

        internal Microsoft.Phone.Controls.LongListSelector appSelectionList;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.DeviceHub;component/Views/AppSelectionPage.xaml", System.UriKind.Relative));
            this.progress = ((Microsoft.Phone.Shell.ProgressIndicator)(this.FindName("progress")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.ContentPanel = ((System.Windows.Controls.Grid)(this.FindName("ContentPanel")));
            this.CommonStates = ((System.Windows.VisualStateGroup)(this.FindName("CommonStates")));
            this.Normal = ((System.Windows.VisualState)(this.FindName("Normal")));
            this.Selected = ((System.Windows.VisualState)(this.FindName("Selected")));
            this.MainPanel = ((System.Windows.Controls.StackPanel)(this.FindName("MainPanel")));
            this.appSelectionList = ((Microsoft.Phone.Controls.LongListSelector)(this.FindName("appSelectionList")));
        }
    }
}
