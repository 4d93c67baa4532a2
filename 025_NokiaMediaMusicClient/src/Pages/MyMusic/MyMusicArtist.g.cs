namespace Nokia.Media.MusicClient.Pages.MyMusic {
    
    
    /// <summary>
    /// MyMusicArtist
    /// </summary>
    public partial class MyMusicArtist : Nokia.Media.MusicClient.Pages.MyMusic.MyMusicArtistCore {
        
        internal Nokia.Media.MusicClient.Pages.MyMusic.MyMusicArtistCore PageRoot;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal Microsoft.Phone.Controls.Pivot MyMusicArtistPivot;
        
        internal System.Windows.Controls.ListBox AlbumsListBox;
        
        internal Microsoft.Phone.Controls.PivotItem AboutPivotItem;
        
        internal System.Windows.Controls.ContentControl MoreInfo;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/MyMusic/MyMusicArtist.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.MyMusic.MyMusicArtistCore)(this.FindName("PageRoot")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.MyMusicArtistPivot = ((Microsoft.Phone.Controls.Pivot)(this.FindName("MyMusicArtistPivot")));
            this.AlbumsListBox = ((System.Windows.Controls.ListBox)(this.FindName("AlbumsListBox")));
            this.AboutPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("AboutPivotItem")));
            this.MoreInfo = ((System.Windows.Controls.ContentControl)(this.FindName("MoreInfo")));
            this.FavButton = ((Nokia.Media.MusicClient.UIControls.FavouriteButton)(this.FindName("FavButton")));
        }
    }
}
