namespace Nokia.Media.MusicClient.Pages.MyMusic {
    
    
    /// <summary>
    /// MyMusic
    /// </summary>
    public partial class MyMusic : Nokia.Media.MusicClient.Pages.MyMusic.MyMusicCore {
        
        internal Nokia.Media.MusicClient.Pages.MyMusic.MyMusicCore PageRoot;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal Microsoft.Phone.Controls.Pivot MyMusicPivot;
        
        internal Microsoft.Phone.Controls.PivotItem ArtistsPivot;
        
        internal Nokia.Utilities.UI.Progress.ProgressBar ArtistsProgressBar;
        
        internal Nokia.Media.MusicClient.UIControls.EnhancedLongListSelector ArtistsList;
        
        internal Microsoft.Phone.Controls.PivotItem AlbumsPivot;
        
        internal Nokia.Media.MusicClient.UIControls.EnhancedLongListSelector AlbumsList;
        
        internal Microsoft.Phone.Controls.PivotItem SongsPivot;
        
        internal Nokia.Media.MusicClient.UIControls.EnhancedLongListSelector SongsList;
        
        internal Microsoft.Phone.Controls.PivotItem GenresPivot;
        
        internal Nokia.Media.MusicClient.UIControls.EnhancedLongListSelector GenresList;
        
        internal Microsoft.Phone.Controls.PivotItem PlaylistsPivot;
        
        internal System.Windows.Controls.ListBox PlaylistsList;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/MyMusic/MyMusic.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.MyMusic.MyMusicCore)(this.FindName("PageRoot")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.MyMusicPivot = ((Microsoft.Phone.Controls.Pivot)(this.FindName("MyMusicPivot")));
            this.ArtistsPivot = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("ArtistsPivot")));
            this.ArtistsProgressBar = ((Nokia.Utilities.UI.Progress.ProgressBar)(this.FindName("ArtistsProgressBar")));
            this.ArtistsList = ((Nokia.Media.MusicClient.UIControls.EnhancedLongListSelector)(this.FindName("ArtistsList")));
            this.AlbumsPivot = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("AlbumsPivot")));
            this.AlbumsList = ((Nokia.Media.MusicClient.UIControls.EnhancedLongListSelector)(this.FindName("AlbumsList")));
            this.SongsPivot = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("SongsPivot")));
            this.SongsList = ((Nokia.Media.MusicClient.UIControls.EnhancedLongListSelector)(this.FindName("SongsList")));
            this.GenresPivot = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("GenresPivot")));
            this.GenresList = ((Nokia.Media.MusicClient.UIControls.EnhancedLongListSelector)(this.FindName("GenresList")));
            this.PlaylistsPivot = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("PlaylistsPivot")));
            this.PlaylistsList = ((System.Windows.Controls.ListBox)(this.FindName("PlaylistsList")));
        }
    }
}
