namespace Nokia.Media.MusicClient.Pages.Store {
    
    
    /// <summary>
    /// SearchResults
    /// </summary>
    public partial class SearchResults : Nokia.Media.MusicClient.Pages.Store.SearchResultsCore {
        
        internal Nokia.Media.MusicClient.Pages.Store.SearchResultsCore PageRoot;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal Nokia.Media.MusicClient.UIControls.KeyInvokableAutoCompleteBox SearchBox;
        
        internal System.Windows.Controls.Button FocusHolder;
        
        internal Microsoft.Phone.Controls.Pivot SearchPivot;
        
        internal Microsoft.Phone.Controls.PivotItem MusicPivotItem;
        
        internal System.Windows.Controls.TextBlock NoMusicResultsText;
        
        internal System.Windows.Controls.ListBox MusicResultsListBox;
        
        internal Microsoft.Phone.Controls.PivotItem MixesPivotItem;
        
        internal System.Windows.Controls.TextBlock NoMixResultsText;
        
        internal System.Windows.Controls.ListBox MixResultsListBox;
        
        internal Microsoft.Phone.Controls.PivotItem GigsPivotItem;
        
        internal System.Windows.Controls.ListBox GigFinderLayoutRoot;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/Store/SearchResults.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.Store.SearchResultsCore)(this.FindName("PageRoot")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.SearchBox = ((Nokia.Media.MusicClient.UIControls.KeyInvokableAutoCompleteBox)(this.FindName("SearchBox")));
            this.FocusHolder = ((System.Windows.Controls.Button)(this.FindName("FocusHolder")));
            this.SearchPivot = ((Microsoft.Phone.Controls.Pivot)(this.FindName("SearchPivot")));
            this.MusicPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("MusicPivotItem")));
            this.NoMusicResultsText = ((System.Windows.Controls.TextBlock)(this.FindName("NoMusicResultsText")));
            this.MusicResultsListBox = ((System.Windows.Controls.ListBox)(this.FindName("MusicResultsListBox")));
            this.MixesPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("MixesPivotItem")));
            this.NoMixResultsText = ((System.Windows.Controls.TextBlock)(this.FindName("NoMixResultsText")));
            this.MixResultsListBox = ((System.Windows.Controls.ListBox)(this.FindName("MixResultsListBox")));
            this.GigsPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("GigsPivotItem")));
            this.GigFinderLayoutRoot = ((System.Windows.Controls.ListBox)(this.FindName("GigFinderLayoutRoot")));
        }
    }
}
