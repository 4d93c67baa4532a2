namespace Nokia.Media.MusicClient.UIControls {
    
    
    /// <summary>
    /// LyricsControl
    /// </summary>
    public partial class LyricsControl : System.Windows.Controls.UserControl {
        
        internal System.Windows.Media.Animation.Storyboard LyricSlide;
        
        internal System.Windows.Media.Animation.DoubleAnimation Slide;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.Grid SyncGrid;
        
        internal System.Windows.Media.TranslateTransform LinesTransform;
        
        internal System.Windows.Controls.TextBlock TopShadowLine;
        
        internal System.Windows.Controls.TextBlock CurrentLine;
        
        internal System.Windows.Controls.ItemsControl NextLines;
        
        internal System.Windows.Controls.ScrollViewer FullLyricsScroll;
        
        internal System.Windows.Controls.ItemsControl FullLyricsLines;
        
        internal System.Windows.Controls.TextBlock ProviderLabel;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/UIControls/LyricsControl.xaml", System.UriKind.Relative));
            this.LyricSlide = ((System.Windows.Media.Animation.Storyboard)(this.FindName("LyricSlide")));
            this.Slide = ((System.Windows.Media.Animation.DoubleAnimation)(this.FindName("Slide")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.SyncGrid = ((System.Windows.Controls.Grid)(this.FindName("SyncGrid")));
            this.LinesTransform = ((System.Windows.Media.TranslateTransform)(this.FindName("LinesTransform")));
            this.TopShadowLine = ((System.Windows.Controls.TextBlock)(this.FindName("TopShadowLine")));
            this.CurrentLine = ((System.Windows.Controls.TextBlock)(this.FindName("CurrentLine")));
            this.NextLines = ((System.Windows.Controls.ItemsControl)(this.FindName("NextLines")));
            this.FullLyricsScroll = ((System.Windows.Controls.ScrollViewer)(this.FindName("FullLyricsScroll")));
            this.FullLyricsLines = ((System.Windows.Controls.ItemsControl)(this.FindName("FullLyricsLines")));
            this.ProviderLabel = ((System.Windows.Controls.TextBlock)(this.FindName("ProviderLabel")));
        }
    }
}
