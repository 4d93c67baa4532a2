// Generated part of Views/RenameDevicePage.xaml (what the XAML build step writes): loads the page from its .xaml and finds its named elements.
namespace Nokia.DeviceHub.Views {

    public partial class RenameDevicePage : Nokia.DeviceHub.Views.BasePage {

        internal System.Windows.Controls.Grid LayoutRoot;

        internal System.Windows.Controls.TextBlock PageHeaderTextblock;

        internal System.Windows.Controls.StackPanel ContentPanel;

        internal Nokia.DeviceHub.Controls.ExtendedTextBox DeviceNameTextBox;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.DeviceHub;component/Views/RenameDevicePage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.PageHeaderTextblock = ((System.Windows.Controls.TextBlock)(this.FindName("PageHeaderTextblock")));
            this.ContentPanel = ((System.Windows.Controls.StackPanel)(this.FindName("ContentPanel")));
            this.DeviceNameTextBox = ((Nokia.DeviceHub.Controls.ExtendedTextBox)(this.FindName("DeviceNameTextBox")));
        }
    }
}
