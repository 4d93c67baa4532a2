// Generated part of Views/DeviceDetailsPage.xaml (what the XAML build step writes): loads the page from its .xaml and finds its named elements.
namespace Nokia.DeviceHub.Views {

    public partial class DeviceDetailsPage : Nokia.DeviceHub.Views.BasePage {

        internal System.Windows.DataTemplate ListPickerItemTemplate;

        internal System.Windows.Controls.Grid LayoutRoot;

        internal Microsoft.Phone.Controls.Pivot DetailsPivot;

        internal Microsoft.Phone.Controls.PivotItem OverviewPivot;

        internal System.Windows.Controls.Grid DeviceImageList;

        internal System.Windows.Controls.TextBlock DeviceName;

        internal System.Windows.Controls.TextBlock ConnectionStatus;

        internal System.Windows.Controls.StackPanel IconImageList;

        internal System.Windows.Controls.StackPanel LastSeenPanel;

        internal System.Windows.Controls.TextBlock LastSeenHeader;

        internal System.Windows.Controls.RichTextBox LastSeenText;

        internal System.Windows.Documents.Run LastSeenTimePositionRunA;

        internal System.Windows.Documents.Hyperlink PositionHyperlink;

        internal System.Windows.Documents.Run PositionHyperlinkRun;

        internal System.Windows.Documents.Run LastSeenTimePositionRunB;

        internal System.Windows.Controls.TextBlock ProgressText;

        internal Microsoft.Phone.Controls.PivotItem SettingsPivot;

        internal System.Windows.Controls.Grid SettingsImageList;

        internal System.Windows.Controls.StackPanel SettingsList;

        internal System.Windows.Controls.StackPanel RedirectButtonPanel;

        internal Microsoft.Phone.Controls.PivotItem AppsPivot;

        internal System.Windows.Controls.TextBlock AppDownloadStatus;

        internal System.Windows.Controls.TextBlock InstalledAppsHeader;

        internal System.Windows.Controls.ListBox InstalledAppsList;

        internal System.Windows.Controls.ListBox CompatibleAppsList;

        internal System.Windows.Controls.TextBlock NoAppsText;

        internal System.Windows.Controls.HyperlinkButton GetAppsLink;

        internal Nokia.DeviceHub.Views.Controls.PinCodeEntryControl pincodeControls;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.DeviceHub;component/Views/DeviceDetailsPage.xaml", System.UriKind.Relative));
            this.ListPickerItemTemplate = ((System.Windows.DataTemplate)(this.FindName("ListPickerItemTemplate")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.DetailsPivot = ((Microsoft.Phone.Controls.Pivot)(this.FindName("DetailsPivot")));
            this.OverviewPivot = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("OverviewPivot")));
            this.DeviceImageList = ((System.Windows.Controls.Grid)(this.FindName("DeviceImageList")));
            this.DeviceName = ((System.Windows.Controls.TextBlock)(this.FindName("DeviceName")));
            this.ConnectionStatus = ((System.Windows.Controls.TextBlock)(this.FindName("ConnectionStatus")));
            this.IconImageList = ((System.Windows.Controls.StackPanel)(this.FindName("IconImageList")));
            this.LastSeenPanel = ((System.Windows.Controls.StackPanel)(this.FindName("LastSeenPanel")));
            this.LastSeenHeader = ((System.Windows.Controls.TextBlock)(this.FindName("LastSeenHeader")));
            this.LastSeenText = ((System.Windows.Controls.RichTextBox)(this.FindName("LastSeenText")));
            this.LastSeenTimePositionRunA = ((System.Windows.Documents.Run)(this.FindName("LastSeenTimePositionRunA")));
            this.PositionHyperlink = ((System.Windows.Documents.Hyperlink)(this.FindName("PositionHyperlink")));
            this.PositionHyperlinkRun = ((System.Windows.Documents.Run)(this.FindName("PositionHyperlinkRun")));
            this.LastSeenTimePositionRunB = ((System.Windows.Documents.Run)(this.FindName("LastSeenTimePositionRunB")));
            this.ProgressText = ((System.Windows.Controls.TextBlock)(this.FindName("ProgressText")));
            this.SettingsPivot = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("SettingsPivot")));
            this.SettingsImageList = ((System.Windows.Controls.Grid)(this.FindName("SettingsImageList")));
            this.SettingsList = ((System.Windows.Controls.StackPanel)(this.FindName("SettingsList")));
            this.RedirectButtonPanel = ((System.Windows.Controls.StackPanel)(this.FindName("RedirectButtonPanel")));
            this.AppsPivot = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("AppsPivot")));
            this.AppDownloadStatus = ((System.Windows.Controls.TextBlock)(this.FindName("AppDownloadStatus")));
            this.InstalledAppsHeader = ((System.Windows.Controls.TextBlock)(this.FindName("InstalledAppsHeader")));
            this.InstalledAppsList = ((System.Windows.Controls.ListBox)(this.FindName("InstalledAppsList")));
            this.CompatibleAppsList = ((System.Windows.Controls.ListBox)(this.FindName("CompatibleAppsList")));
            this.NoAppsText = ((System.Windows.Controls.TextBlock)(this.FindName("NoAppsText")));
            this.GetAppsLink = ((System.Windows.Controls.HyperlinkButton)(this.FindName("GetAppsLink")));
            this.pincodeControls = ((Nokia.DeviceHub.Views.Controls.PinCodeEntryControl)(this.FindName("pincodeControls")));
        }
    }
}
