namespace Nokia.Media.MusicClient.Pages.Notifications {
    
    
    /// <summary>
    /// LiveTileNotification
    /// </summary>
    [CoverageExcludeAttribute()]
    public partial class LiveTileNotification : Nokia.Media.MusicClient.Pages.Notifications.LiveTileNotificationCore {
        
        internal Nokia.Media.MusicClient.Pages.Notifications.LiveTileNotificationCore PageRoot;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.Button AllowButton;
        
        internal System.Windows.Controls.Button NotNowButton;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/Notifications/LiveTileNotification.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.Notifications.LiveTileNotificationCore)(this.FindName("PageRoot")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.AllowButton = ((System.Windows.Controls.Button)(this.FindName("AllowButton")));
            this.NotNowButton = ((System.Windows.Controls.Button)(this.FindName("NotNowButton")));
        }
    }
}
