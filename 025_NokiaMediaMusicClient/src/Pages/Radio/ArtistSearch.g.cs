namespace Nokia.Media.MusicClient.Pages.Radio {
    
    
    /// <summary>
    /// ArtistSearch
    /// </summary>
    public partial class ArtistSearch : Nokia.Media.MusicClient.Pages.Radio.ArtistSearchCore {
        
        internal Nokia.Media.MusicClient.Pages.Radio.ArtistSearchCore PageRoot;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.TextBlock TitleText;
        
        internal Nokia.Media.MusicClient.UIControls.KeyInvokableTextBox SearchBox;
        
        internal System.Windows.Controls.TextBlock NotAvailableText;
        
        internal System.Windows.Controls.ListBox SuggestionsListBox;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/Radio/ArtistSearch.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.Radio.ArtistSearchCore)(this.FindName("PageRoot")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.TitleText = ((System.Windows.Controls.TextBlock)(this.FindName("TitleText")));
            this.SearchBox = ((Nokia.Media.MusicClient.UIControls.KeyInvokableTextBox)(this.FindName("SearchBox")));
            this.NotAvailableText = ((System.Windows.Controls.TextBlock)(this.FindName("NotAvailableText")));
            this.SuggestionsListBox = ((System.Windows.Controls.ListBox)(this.FindName("SuggestionsListBox")));
        }
    }
}
