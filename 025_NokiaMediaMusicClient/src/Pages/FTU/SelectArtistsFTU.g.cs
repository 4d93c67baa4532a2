namespace Nokia.Media.MusicClient.Pages.FTU {
    
    
    /// <summary>
    /// SelectArtistsFTU
    /// </summary>
    public partial class SelectArtistsFTU : Nokia.Media.MusicClient.Pages.FTU.SelectArtistsFTUCore {
        
        internal Nokia.Media.MusicClient.Pages.FTU.SelectArtistsFTUCore PageRoot;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.TextBlock TitleText;
        
        internal System.Windows.Controls.TextBlock FirstArtistName;
        
        internal System.Windows.Controls.TextBlock SecondArtistName;
        
        internal System.Windows.Controls.TextBlock ThirdArtistName;
        
        internal System.Windows.Controls.Button AddArtistButton;
        
        internal System.Windows.Controls.Button PlayButton;
        
        internal System.Windows.Controls.Button LaterButton;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/FTU/SelectArtistsFTU.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.FTU.SelectArtistsFTUCore)(this.FindName("PageRoot")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.TitleText = ((System.Windows.Controls.TextBlock)(this.FindName("TitleText")));
            this.FirstArtistName = ((System.Windows.Controls.TextBlock)(this.FindName("FirstArtistName")));
            this.SecondArtistName = ((System.Windows.Controls.TextBlock)(this.FindName("SecondArtistName")));
            this.ThirdArtistName = ((System.Windows.Controls.TextBlock)(this.FindName("ThirdArtistName")));
            this.AddArtistButton = ((System.Windows.Controls.Button)(this.FindName("AddArtistButton")));
            this.PlayButton = ((System.Windows.Controls.Button)(this.FindName("PlayButton")));
            this.LaterButton = ((System.Windows.Controls.Button)(this.FindName("LaterButton")));
        }
    }
}
