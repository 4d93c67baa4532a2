namespace Nokia.Media.MusicClient.Pages.Settings {
    
    
    /// <summary>
    /// Settings
    /// </summary>
    public partial class Settings : Nokia.Media.MusicClient.Pages.Settings.SettingsCore {
        
        internal Nokia.Media.MusicClient.Pages.Settings.SettingsCore PageRoot;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.StackPanel TitlePanel;
        
        internal System.Windows.Controls.TextBlock PageTitle;
        
        internal System.Windows.Controls.StackPanel ContentPanel;
        
        internal Nokia.Media.MusicClient.UIControls.AccountStatus AccountSettingsStatus;
        
        internal System.Windows.Controls.Button DownloadsLink;
        
        internal System.Windows.Controls.Button LocationBtn;
        
        internal System.Windows.Controls.Button PrivacyBtn;
        
        internal System.Windows.Controls.Button FeedbackBtn;
        
        internal System.Windows.Controls.Button AboutBtn;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/Settings/Settings.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.Settings.SettingsCore)(this.FindName("PageRoot")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.TitlePanel = ((System.Windows.Controls.StackPanel)(this.FindName("TitlePanel")));
            this.PageTitle = ((System.Windows.Controls.TextBlock)(this.FindName("PageTitle")));
            this.ContentPanel = ((System.Windows.Controls.StackPanel)(this.FindName("ContentPanel")));
            this.AccountSettingsStatus = ((Nokia.Media.MusicClient.UIControls.AccountStatus)(this.FindName("AccountSettingsStatus")));
            this.DownloadsLink = ((System.Windows.Controls.Button)(this.FindName("DownloadsLink")));
            this.LocationBtn = ((System.Windows.Controls.Button)(this.FindName("LocationBtn")));
            this.PrivacyBtn = ((System.Windows.Controls.Button)(this.FindName("PrivacyBtn")));
            this.FeedbackBtn = ((System.Windows.Controls.Button)(this.FindName("FeedbackBtn")));
            this.AboutBtn = ((System.Windows.Controls.Button)(this.FindName("AboutBtn")));
        }
    }
}
