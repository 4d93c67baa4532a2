// Generated part of Views/MainPage.xaml (what the XAML build step writes): loads the page from its .xaml and finds its named elements.
namespace Nokia.DeviceHub.Views {

    public partial class MainPage : Nokia.DeviceHub.Views.BasePage {

        internal System.Windows.Controls.Grid LayoutRoot;

        internal Microsoft.Phone.Controls.Pivot MainPagePivot;

        internal System.Windows.Documents.Paragraph NoNearbyDevicesFoundParagraph;

        internal System.Windows.Controls.ListBox myDevicesList;

        internal Microsoft.Phone.Controls.LongListSelector nearbyDevicesLLS;

        internal System.Windows.Controls.TextBlock SearchingText;

        internal System.Windows.Controls.HyperlinkButton cantFindLink;

        internal System.Windows.Controls.ListBox listBox1;

        internal Nokia.DeviceHub.Views.Controls.PinCodeEntryControl pincodeControls;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.DeviceHub;component/Views/MainPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.MainPagePivot = ((Microsoft.Phone.Controls.Pivot)(this.FindName("MainPagePivot")));
            this.NoNearbyDevicesFoundParagraph = ((System.Windows.Documents.Paragraph)(this.FindName("NoNearbyDevicesFoundParagraph")));
            this.myDevicesList = ((System.Windows.Controls.ListBox)(this.FindName("myDevicesList")));
            this.nearbyDevicesLLS = ((Microsoft.Phone.Controls.LongListSelector)(this.FindName("nearbyDevicesLLS")));
            this.SearchingText = ((System.Windows.Controls.TextBlock)(this.FindName("SearchingText")));
            this.cantFindLink = ((System.Windows.Controls.HyperlinkButton)(this.FindName("cantFindLink")));
            this.listBox1 = ((System.Windows.Controls.ListBox)(this.FindName("listBox1")));
            this.pincodeControls = ((Nokia.DeviceHub.Views.Controls.PinCodeEntryControl)(this.FindName("pincodeControls")));
        }
    }
}
