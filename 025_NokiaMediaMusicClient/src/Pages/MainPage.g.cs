namespace Nokia.Media.MusicClient.Pages {
    
    
    /// <summary>
    /// MainPage
    /// </summary>
    public partial class MainPage : Nokia.Media.MusicClient.Pages.MainPageCore {
        
        internal Nokia.Media.MusicClient.Pages.MainPageCore PageRoot;
        
        internal System.Windows.Media.Animation.Storyboard TileRenderDelay;
        
        internal Nokia.Media.MusicClient.Converters.BooleanToDoubleConverter FavouriteButtonBooleanToDoubleConverter;
        
        internal Nokia.Utilities.UI.Behaviors.ApplicationBarBehavior HomeApplicationBar;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal Microsoft.Phone.Controls.Panorama HomePanorama;
        
        internal Microsoft.Phone.Controls.PanoramaItem MePanoItem;
        
        internal Nokia.Media.MusicClient.UIControls.MiniPlayer HomeMiniPlayer;
        
        internal System.Windows.Controls.Button NowPlayingButton;
        
        internal System.Windows.Controls.Button PlayMeButton;
        
        internal System.Windows.Controls.TextBlock RecentStationsTitle;
        
        internal System.Windows.Controls.ItemsControl RecentStationsList;
        
        internal System.Windows.Controls.TextBlock RecentLocalMediaTitle;
        
        internal System.Windows.Controls.ItemsControl RecentLocalMediaList;
        
        internal Microsoft.Phone.Controls.PanoramaItem MenuPanoItem;
        
        internal System.Windows.Controls.Button MixRadioButton;
        
        internal System.Windows.Controls.Button CreateRadioButton;
        
        internal System.Windows.Controls.Button OfflineRadioButton;
        
        internal System.Windows.Controls.Button StoreButton;
        
        internal System.Windows.Controls.Button MyMusicButton;
        
        internal System.Windows.Controls.HyperlinkButton GigsButton;
        
        internal System.Windows.Controls.Button FavouritesButton;
        
        internal System.Windows.Controls.Button InboxButton;
        
        internal System.Windows.Controls.TextBlock UnreadMessages;
        
        internal System.Windows.Controls.Button DownloadsButton;
        
        internal System.Windows.Controls.TextBlock ActiveDownloadCount;
        
        internal System.Windows.Controls.Button HistoryButton;
        
        internal System.Windows.Controls.Button AccountButton;
        
        internal System.Windows.Controls.Button HelpButton;
        
        internal Microsoft.Phone.Controls.PanoramaItem SearchPanoItem;
        
        internal Nokia.Media.MusicClient.UIControls.KeyInvokableAutoCompleteBox SearchBox;
        
        internal System.Windows.Controls.ItemsControl RecentSearchesList;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/Main/MainPage.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.MainPageCore)(this.FindName("PageRoot")));
            this.TileRenderDelay = ((System.Windows.Media.Animation.Storyboard)(this.FindName("TileRenderDelay")));
            this.FavouriteButtonBooleanToDoubleConverter = ((Nokia.Media.MusicClient.Converters.BooleanToDoubleConverter)(this.FindName("FavouriteButtonBooleanToDoubleConverter")));
            this.HomeApplicationBar = ((Nokia.Utilities.UI.Behaviors.ApplicationBarBehavior)(this.FindName("HomeApplicationBar")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.HomePanorama = ((Microsoft.Phone.Controls.Panorama)(this.FindName("HomePanorama")));
            this.MePanoItem = ((Microsoft.Phone.Controls.PanoramaItem)(this.FindName("MePanoItem")));
            this.HomeMiniPlayer = ((Nokia.Media.MusicClient.UIControls.MiniPlayer)(this.FindName("HomeMiniPlayer")));
            this.NowPlayingButton = ((System.Windows.Controls.Button)(this.FindName("NowPlayingButton")));
            this.PlayMeButton = ((System.Windows.Controls.Button)(this.FindName("PlayMeButton")));
            this.RecentStationsTitle = ((System.Windows.Controls.TextBlock)(this.FindName("RecentStationsTitle")));
            this.RecentStationsList = ((System.Windows.Controls.ItemsControl)(this.FindName("RecentStationsList")));
            this.RecentLocalMediaTitle = ((System.Windows.Controls.TextBlock)(this.FindName("RecentLocalMediaTitle")));
            this.RecentLocalMediaList = ((System.Windows.Controls.ItemsControl)(this.FindName("RecentLocalMediaList")));
            this.MenuPanoItem = ((Microsoft.Phone.Controls.PanoramaItem)(this.FindName("MenuPanoItem")));
            this.MixRadioButton = ((System.Windows.Controls.Button)(this.FindName("MixRadioButton")));
            this.CreateRadioButton = ((System.Windows.Controls.Button)(this.FindName("CreateRadioButton")));
            this.OfflineRadioButton = ((System.Windows.Controls.Button)(this.FindName("OfflineRadioButton")));
            this.StoreButton = ((System.Windows.Controls.Button)(this.FindName("StoreButton")));
            this.MyMusicButton = ((System.Windows.Controls.Button)(this.FindName("MyMusicButton")));
            this.GigsButton = ((System.Windows.Controls.HyperlinkButton)(this.FindName("GigsButton")));
            this.FavouritesButton = ((System.Windows.Controls.Button)(this.FindName("FavouritesButton")));
            this.InboxButton = ((System.Windows.Controls.Button)(this.FindName("InboxButton")));
            this.UnreadMessages = ((System.Windows.Controls.TextBlock)(this.FindName("UnreadMessages")));
            this.DownloadsButton = ((System.Windows.Controls.Button)(this.FindName("DownloadsButton")));
            this.ActiveDownloadCount = ((System.Windows.Controls.TextBlock)(this.FindName("ActiveDownloadCount")));
            this.HistoryButton = ((System.Windows.Controls.Button)(this.FindName("HistoryButton")));
            this.AccountButton = ((System.Windows.Controls.Button)(this.FindName("AccountButton")));
            this.HelpButton = ((System.Windows.Controls.Button)(this.FindName("HelpButton")));
            this.SearchPanoItem = ((Microsoft.Phone.Controls.PanoramaItem)(this.FindName("SearchPanoItem")));
            this.SearchBox = ((Nokia.Media.MusicClient.UIControls.KeyInvokableAutoCompleteBox)(this.FindName("SearchBox")));
            this.RecentSearchesList = ((System.Windows.Controls.ItemsControl)(this.FindName("RecentSearchesList")));
        }
    }
}
