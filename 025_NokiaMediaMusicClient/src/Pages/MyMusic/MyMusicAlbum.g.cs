namespace Nokia.Media.MusicClient.Pages.MyMusic {
    
    
    /// <summary>
    /// MyMusicAlbum
    /// </summary>
    public partial class MyMusicAlbum : Nokia.Media.MusicClient.Pages.MyMusic.MyMusicAlbumCore {
        
        internal Nokia.Media.MusicClient.Pages.MyMusic.MyMusicAlbumCore PageRoot;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.StackPanel TitlePanel;
        
        internal System.Windows.Controls.Grid AlbumDataPanel;
        
        internal System.Windows.Controls.Button AlbumPlayButton;
        
        internal System.Windows.Controls.TextBlock ArtistName;
        
        internal System.Windows.Controls.TextBlock Genre;
        
        internal System.Windows.Controls.Grid SongsPanel;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/MyMusic/MyMusicAlbum.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.MyMusic.MyMusicAlbumCore)(this.FindName("PageRoot")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.TitlePanel = ((System.Windows.Controls.StackPanel)(this.FindName("TitlePanel")));
            this.AlbumDataPanel = ((System.Windows.Controls.Grid)(this.FindName("AlbumDataPanel")));
            this.AlbumPlayButton = ((System.Windows.Controls.Button)(this.FindName("AlbumPlayButton")));
            this.ArtistName = ((System.Windows.Controls.TextBlock)(this.FindName("ArtistName")));
            this.Genre = ((System.Windows.Controls.TextBlock)(this.FindName("Genre")));
            this.SongsPanel = ((System.Windows.Controls.Grid)(this.FindName("SongsPanel")));
        }
    }
}
