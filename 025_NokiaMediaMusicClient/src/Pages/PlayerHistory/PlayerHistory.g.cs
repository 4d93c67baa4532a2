namespace Nokia.Media.MusicClient.Pages.PlayerHistory {
    
    
    /// <summary>
    /// PlayerHistory
    /// </summary>
    public partial class PlayerHistory : Nokia.Media.MusicClient.Pages.PlayerHistory.PlayerHistoryCore {
        
        internal Nokia.Media.MusicClient.Pages.PlayerHistory.PlayerHistoryCore PageRoot;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal Microsoft.Phone.Controls.Pivot RecentlyPlayedPivot;
        
        internal Microsoft.Phone.Controls.PivotItem SongsPivotItem;
        
        internal System.Windows.Controls.ListBox SongsListBox;
        
        internal Microsoft.Phone.Controls.PivotItem MixesPivotItem;
        
        internal System.Windows.Controls.ListBox MixesListBox;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/PlayerHistory/PlayerHistory.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.PlayerHistory.PlayerHistoryCore)(this.FindName("PageRoot")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.RecentlyPlayedPivot = ((Microsoft.Phone.Controls.Pivot)(this.FindName("RecentlyPlayedPivot")));
            this.SongsPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("SongsPivotItem")));
            this.SongsListBox = ((System.Windows.Controls.ListBox)(this.FindName("SongsListBox")));
            this.MixesPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("MixesPivotItem")));
            this.MixesListBox = ((System.Windows.Controls.ListBox)(this.FindName("MixesListBox")));
        }
    }
}
