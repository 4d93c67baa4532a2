namespace Nokia.Media.MusicClient.UIControls {
    
    
    /// <summary>
    /// LyricsButton
    /// </summary>
    [CoverageExcludeAttribute()]
    public partial class LyricsButton : System.Windows.Controls.UserControl {
        
        internal System.Windows.VisualStateGroup LyricsStates;
        
        internal System.Windows.VisualState None;
        
        internal System.Windows.VisualState Searching;
        
        internal System.Windows.VisualState NotFound;
        
        internal System.Windows.VisualState Snippet;
        
        internal System.Windows.VisualState Hidden;
        
        internal System.Windows.VisualState Full;
        
        internal System.Windows.VisualState Synched;
        
        internal System.Windows.Controls.Button ActualLyricsButton;
        
        internal System.Windows.Controls.Grid LyricsIcon;
        
        internal System.Windows.Controls.Grid FullLyricsIcon;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/UIControls/LyricsButton.xaml", System.UriKind.Relative));
            this.LyricsStates = ((System.Windows.VisualStateGroup)(this.FindName("LyricsStates")));
            this.None = ((System.Windows.VisualState)(this.FindName("None")));
            this.Searching = ((System.Windows.VisualState)(this.FindName("Searching")));
            this.NotFound = ((System.Windows.VisualState)(this.FindName("NotFound")));
            this.Snippet = ((System.Windows.VisualState)(this.FindName("Snippet")));
            this.Hidden = ((System.Windows.VisualState)(this.FindName("Hidden")));
            this.Full = ((System.Windows.VisualState)(this.FindName("Full")));
            this.Synched = ((System.Windows.VisualState)(this.FindName("Synched")));
            this.ActualLyricsButton = ((System.Windows.Controls.Button)(this.FindName("ActualLyricsButton")));
            this.LyricsIcon = ((System.Windows.Controls.Grid)(this.FindName("LyricsIcon")));
            this.FullLyricsIcon = ((System.Windows.Controls.Grid)(this.FindName("FullLyricsIcon")));
        }
    }
}
