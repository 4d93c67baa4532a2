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
        
        internal Microsoft.Phone.Controls.PanoramaItem MenuPanoItem;
        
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
            this.MenuPanoItem = ((Microsoft.Phone.Controls.PanoramaItem)(this.FindName("MenuPanoItem")));
            this.SearchPanoItem = ((Microsoft.Phone.Controls.PanoramaItem)(this.FindName("SearchPanoItem")));
            this.SearchBox = ((Nokia.Media.MusicClient.UIControls.KeyInvokableAutoCompleteBox)(this.FindName("SearchBox")));
            this.RecentSearchesList = ((System.Windows.Controls.ItemsControl)(this.FindName("RecentSearchesList")));
        }
    }
}
