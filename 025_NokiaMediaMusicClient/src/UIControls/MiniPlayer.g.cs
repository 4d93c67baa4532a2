namespace Nokia.Media.MusicClient.UIControls {
    
    
    /// <summary>
    /// MiniPlayer
    /// </summary>
    public partial class MiniPlayer : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.StackPanel TitlePanel;
        
        internal System.Windows.Controls.TextBlock StationName;
        
        internal System.Windows.Controls.TextBlock TrackName;
        
        internal System.Windows.Controls.TextBlock ArtistName;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/UIControls/MiniPlayer.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.TitlePanel = ((System.Windows.Controls.StackPanel)(this.FindName("TitlePanel")));
            this.StationName = ((System.Windows.Controls.TextBlock)(this.FindName("StationName")));
            this.TrackName = ((System.Windows.Controls.TextBlock)(this.FindName("TrackName")));
            this.ArtistName = ((System.Windows.Controls.TextBlock)(this.FindName("ArtistName")));
        }
    }
}
