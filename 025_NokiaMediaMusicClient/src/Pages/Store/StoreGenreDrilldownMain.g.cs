namespace Nokia.Media.MusicClient.Pages.Store {
    
    
    /// <summary>
    /// StoreGenreDrilldownMain
    /// </summary>
    public partial class StoreGenreDrilldownMain : Nokia.Media.MusicClient.Pages.Store.StoreGenreDrilldownMainCore {
        
        internal Nokia.Media.MusicClient.Pages.Store.StoreGenreDrilldownMainCore PageRoot;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal Microsoft.Phone.Controls.Pivot GenreDrilldownPivot;
        
        internal Microsoft.Phone.Controls.PivotItem SongsPivotItem;
        
        internal System.Windows.Controls.ListBox SongsListBox;
        
        internal Microsoft.Phone.Controls.PivotItem AlbumsPivotItem;
        
        internal System.Windows.Controls.ListBox AlbumsListBox;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/Store/StoreGenreDrilldown.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.Store.StoreGenreDrilldownMainCore)(this.FindName("PageRoot")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.GenreDrilldownPivot = ((Microsoft.Phone.Controls.Pivot)(this.FindName("GenreDrilldownPivot")));
            this.SongsPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("SongsPivotItem")));
            this.SongsListBox = ((System.Windows.Controls.ListBox)(this.FindName("SongsListBox")));
            this.AlbumsPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("AlbumsPivotItem")));
            this.AlbumsListBox = ((System.Windows.Controls.ListBox)(this.FindName("AlbumsListBox")));
        }
    }
}
