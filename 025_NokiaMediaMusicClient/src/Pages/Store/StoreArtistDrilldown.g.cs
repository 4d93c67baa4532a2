namespace Nokia.Media.MusicClient.Pages.Store {
    
    
    /// <summary>
    /// StoreArtistDrilldown
    /// </summary>
    public partial class StoreArtistDrilldown : Nokia.Media.MusicClient.Pages.Store.StoreArtistDrilldownCore {
        
        internal Nokia.Media.MusicClient.Pages.Store.StoreArtistDrilldownCore PageRoot;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal Microsoft.Phone.Controls.Pivot ArtistPivot;
        
        internal Microsoft.Phone.Controls.PivotItem AboutPivotItem;
        
        internal System.Windows.Controls.TextBlock ArtistName;
        
        internal System.Windows.Controls.Button BiographyButton;
        
        internal System.Windows.Controls.Button GalleryButton;
        
        internal System.Windows.Controls.Button TweetsButton;
        
        internal System.Windows.Controls.Button GigsButton;
        
        internal Microsoft.Phone.Controls.PivotItem SongsPivotItem;
        
        internal System.Windows.Controls.ListBox TopSongsListBox;
        
        internal Microsoft.Phone.Controls.PivotItem AlbumsPivotItem;
        
        internal System.Windows.Controls.ListBox AlbumsListBox;
        
        internal System.Windows.Controls.ListBox SinglesListBox;
        
        internal Microsoft.Phone.Controls.PivotItem ArtistsPivotItem;
        
        internal System.Windows.Controls.ListBox SimilarArtistsListBox;
        
        internal System.Windows.Controls.Button PlayRadioButton;
        
        internal Nokia.Media.MusicClient.UIControls.FavouriteButton FavButton;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/Store/StoreArtistDrilldown.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.Store.StoreArtistDrilldownCore)(this.FindName("PageRoot")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.ArtistPivot = ((Microsoft.Phone.Controls.Pivot)(this.FindName("ArtistPivot")));
            this.AboutPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("AboutPivotItem")));
            this.ArtistName = ((System.Windows.Controls.TextBlock)(this.FindName("ArtistName")));
            this.BiographyButton = ((System.Windows.Controls.Button)(this.FindName("BiographyButton")));
            this.GalleryButton = ((System.Windows.Controls.Button)(this.FindName("GalleryButton")));
            this.TweetsButton = ((System.Windows.Controls.Button)(this.FindName("TweetsButton")));
            this.GigsButton = ((System.Windows.Controls.Button)(this.FindName("GigsButton")));
            this.SongsPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("SongsPivotItem")));
            this.TopSongsListBox = ((System.Windows.Controls.ListBox)(this.FindName("TopSongsListBox")));
            this.AlbumsPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("AlbumsPivotItem")));
            this.AlbumsListBox = ((System.Windows.Controls.ListBox)(this.FindName("AlbumsListBox")));
            this.SinglesListBox = ((System.Windows.Controls.ListBox)(this.FindName("SinglesListBox")));
            this.ArtistsPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("ArtistsPivotItem")));
            this.SimilarArtistsListBox = ((System.Windows.Controls.ListBox)(this.FindName("SimilarArtistsListBox")));
            this.PlayRadioButton = ((System.Windows.Controls.Button)(this.FindName("PlayRadioButton")));
            this.FavButton = ((Nokia.Media.MusicClient.UIControls.FavouriteButton)(this.FindName("FavButton")));
        }
    }
}
