namespace Nokia.Media.MusicClient.Pages.Store {
    
    
    /// <summary>
    /// StoreMain
    /// </summary>
    public partial class StoreMain : Nokia.Media.MusicClient.Pages.Store.StoreMainCore {
        
        internal Nokia.Media.MusicClient.Pages.Store.StoreMainCore PageRoot;
        
        internal System.Windows.Media.Animation.Storyboard PivotBindingDelay;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal Microsoft.Phone.Controls.Pivot StorePivot;
        
        internal Microsoft.Phone.Controls.PivotItem FeaturedPivotItem;
        
        internal System.Windows.Controls.ListBox FeaturedCollectionListBox;
        
        internal Microsoft.Phone.Controls.PivotItem SongsPivotItem;
        
        internal System.Windows.Controls.ListBox SongsListBox;
        
        internal Microsoft.Phone.Controls.PivotItem AlbumsPivotItem;
        
        internal System.Windows.Controls.ListBox AlbumsListBox;
        
        internal Microsoft.Phone.Controls.PivotItem GenresPivotItem;
        
        internal System.Windows.Controls.ListBox GenresListBox;
        
        internal System.Windows.Controls.Button SearchButton;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/Store/StoreMain.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.Store.StoreMainCore)(this.FindName("PageRoot")));
            this.PivotBindingDelay = ((System.Windows.Media.Animation.Storyboard)(this.FindName("PivotBindingDelay")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.StorePivot = ((Microsoft.Phone.Controls.Pivot)(this.FindName("StorePivot")));
            this.FeaturedPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("FeaturedPivotItem")));
            this.FeaturedCollectionListBox = ((System.Windows.Controls.ListBox)(this.FindName("FeaturedCollectionListBox")));
            this.SongsPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("SongsPivotItem")));
            this.SongsListBox = ((System.Windows.Controls.ListBox)(this.FindName("SongsListBox")));
            this.AlbumsPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("AlbumsPivotItem")));
            this.AlbumsListBox = ((System.Windows.Controls.ListBox)(this.FindName("AlbumsListBox")));
            this.GenresPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("GenresPivotItem")));
            this.GenresListBox = ((System.Windows.Controls.ListBox)(this.FindName("GenresListBox")));
            this.SearchButton = ((System.Windows.Controls.Button)(this.FindName("SearchButton")));
        }
    }
}
