namespace Nokia.Media.MusicClient.Pages {
    
    
    /// <summary>
    /// Player
    /// </summary>
    public partial class Player : Nokia.Media.MusicClient.Pages.PlayerCore {
        
        internal System.Windows.Media.Animation.Storyboard DownloadIconFade;
        
        internal System.Windows.Media.Animation.Storyboard QueueBindingDelay;
        
        internal System.Windows.Media.Animation.Storyboard BackgroundFadeBack;
        
        internal System.Windows.Media.Animation.Storyboard BackgroundFadeUp;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.Image BackgroundImage;
        
        internal Microsoft.Phone.Controls.Pivot PlayerPivot;
        
        internal Microsoft.Phone.Controls.PivotItem NowPlayingPivotItem;
        
        internal System.Windows.Controls.Image AlbumArtImage;
        
        internal System.Windows.Controls.TextBlock TrackTitle;
        
        internal System.Windows.Controls.TextBlock TrackArtist;
        
        internal System.Windows.Controls.TextBlock TrackAlbum;
        
        internal System.Windows.Controls.TextBlock PlayStateText;
        
        internal System.Windows.Controls.Image DownloadImage;
        
        internal System.Windows.Controls.Button SkipBackButton;
        
        internal System.Windows.Controls.Button PlayButton;
        
        internal System.Windows.Controls.Button PauseButton;
        
        internal System.Windows.Controls.Button SkipForwardButton;
        
        internal System.Windows.Controls.Button ThumbsUpButton;
        
        internal System.Windows.Controls.Button ThumbsDownButton;
        
        internal System.Windows.Controls.TextBlock TrackPopularity;
        
        internal System.Windows.Controls.TextBlock SkipLimitText;
        
        internal Nokia.Media.MusicClient.UIControls.LyricsButton LyricsButton;
        
        internal Microsoft.Phone.Controls.PivotItem QueuePivotItem;
        
        internal System.Windows.Controls.ListBox QueueList;
        
        internal Microsoft.Phone.Controls.PivotItem AboutPivotItem;
        
        internal System.Windows.Controls.TextBlock AboutArtist;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/Player/Player.xaml", System.UriKind.Relative));
            this.DownloadIconFade = ((System.Windows.Media.Animation.Storyboard)(this.FindName("DownloadIconFade")));
            this.QueueBindingDelay = ((System.Windows.Media.Animation.Storyboard)(this.FindName("QueueBindingDelay")));
            this.BackgroundFadeBack = ((System.Windows.Media.Animation.Storyboard)(this.FindName("BackgroundFadeBack")));
            this.BackgroundFadeUp = ((System.Windows.Media.Animation.Storyboard)(this.FindName("BackgroundFadeUp")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.BackgroundImage = ((System.Windows.Controls.Image)(this.FindName("BackgroundImage")));
            this.PlayerPivot = ((Microsoft.Phone.Controls.Pivot)(this.FindName("PlayerPivot")));
            this.NowPlayingPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("NowPlayingPivotItem")));
            this.AlbumArtImage = ((System.Windows.Controls.Image)(this.FindName("AlbumArtImage")));
            this.TrackTitle = ((System.Windows.Controls.TextBlock)(this.FindName("TrackTitle")));
            this.TrackArtist = ((System.Windows.Controls.TextBlock)(this.FindName("TrackArtist")));
            this.TrackAlbum = ((System.Windows.Controls.TextBlock)(this.FindName("TrackAlbum")));
            this.PlayStateText = ((System.Windows.Controls.TextBlock)(this.FindName("PlayStateText")));
            this.DownloadImage = ((System.Windows.Controls.Image)(this.FindName("DownloadImage")));
            this.SkipBackButton = ((System.Windows.Controls.Button)(this.FindName("SkipBackButton")));
            this.PlayButton = ((System.Windows.Controls.Button)(this.FindName("PlayButton")));
            this.PauseButton = ((System.Windows.Controls.Button)(this.FindName("PauseButton")));
            this.SkipForwardButton = ((System.Windows.Controls.Button)(this.FindName("SkipForwardButton")));
            this.ThumbsUpButton = ((System.Windows.Controls.Button)(this.FindName("ThumbsUpButton")));
            this.ThumbsDownButton = ((System.Windows.Controls.Button)(this.FindName("ThumbsDownButton")));
            this.TrackPopularity = ((System.Windows.Controls.TextBlock)(this.FindName("TrackPopularity")));
            this.SkipLimitText = ((System.Windows.Controls.TextBlock)(this.FindName("SkipLimitText")));
            this.LyricsButton = ((Nokia.Media.MusicClient.UIControls.LyricsButton)(this.FindName("LyricsButton")));
            this.QueuePivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("QueuePivotItem")));
            this.QueueList = ((System.Windows.Controls.ListBox)(this.FindName("QueueList")));
            this.AboutPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("AboutPivotItem")));
            this.AboutArtist = ((System.Windows.Controls.TextBlock)(this.FindName("AboutArtist")));
            this.FavButton = ((Nokia.Media.MusicClient.UIControls.FavouriteButton)(this.FindName("FavButton")));
        }
    }
}
