namespace Nokia.Media.MusicClient.Pages.GigFinder {
    
    
    /// <summary>
    /// GigFinderMain
    /// </summary>
    public partial class GigFinderMain : Nokia.Media.MusicClient.Pages.GigFinder.GigFinderMainCore {
        
        internal Nokia.Media.MusicClient.Pages.GigFinder.GigFinderMainCore PageRoot;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.StackPanel ContentPanel;
        
        internal System.Windows.Controls.TextBlock TitleText;
        
        internal System.Windows.Controls.Button AllowLocationButton;
        
        internal System.Windows.Controls.TextBlock NoGigsText;
        
        internal System.Windows.Controls.ListBox GigsListBox;
        
        internal System.Windows.Controls.Button SearchButton;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/GigFinder/GigFinderMain.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.GigFinder.GigFinderMainCore)(this.FindName("PageRoot")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.ContentPanel = ((System.Windows.Controls.StackPanel)(this.FindName("ContentPanel")));
            this.TitleText = ((System.Windows.Controls.TextBlock)(this.FindName("TitleText")));
            this.AllowLocationButton = ((System.Windows.Controls.Button)(this.FindName("AllowLocationButton")));
            this.NoGigsText = ((System.Windows.Controls.TextBlock)(this.FindName("NoGigsText")));
            this.GigsListBox = ((System.Windows.Controls.ListBox)(this.FindName("GigsListBox")));
            this.SearchButton = ((System.Windows.Controls.Button)(this.FindName("SearchButton")));
        }
    }
}
