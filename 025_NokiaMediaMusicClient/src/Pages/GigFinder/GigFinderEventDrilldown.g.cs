namespace Nokia.Media.MusicClient.Pages.GigFinder {
    
    
    /// <summary>
    /// GigFinderEventDrilldown
    /// </summary>
    public partial class GigFinderEventDrilldown : Nokia.Media.MusicClient.Pages.GigFinder.GigFinderEventDrilldownCore {
        
        internal Nokia.Media.MusicClient.Pages.GigFinder.GigFinderEventDrilldownCore PageRoot;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal Microsoft.Phone.Controls.Pivot GigDetailsPivot;
        
        internal Microsoft.Phone.Controls.PivotItem DetailsPivotItem;
        
        internal System.Windows.Controls.TextBlock GigName;
        
        internal System.Windows.Controls.TextBlock Performers;
        
        internal System.Windows.Controls.TextBlock VenueName;
        
        internal System.Windows.Controls.TextBlock Address;
        
        internal System.Windows.Controls.TextBlock StartTime;
        
        internal System.Windows.Controls.Button ArtistEventsButton;
        
        internal System.Windows.Controls.Button VenueGigsButton;
        
        internal System.Windows.Controls.Button MapButton;
        
        internal System.Windows.Controls.Button CallVenueButton;
        
        internal Microsoft.Phone.Controls.PivotItem TicketsPivotItem;
        
        internal System.Windows.Controls.ItemsControl TicketProvidersList;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/GigFinder/GigFinderEventDrilldown.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.GigFinder.GigFinderEventDrilldownCore)(this.FindName("PageRoot")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.GigDetailsPivot = ((Microsoft.Phone.Controls.Pivot)(this.FindName("GigDetailsPivot")));
            this.DetailsPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("DetailsPivotItem")));
            this.GigName = ((System.Windows.Controls.TextBlock)(this.FindName("GigName")));
            this.Performers = ((System.Windows.Controls.TextBlock)(this.FindName("Performers")));
            this.VenueName = ((System.Windows.Controls.TextBlock)(this.FindName("VenueName")));
            this.Address = ((System.Windows.Controls.TextBlock)(this.FindName("Address")));
            this.StartTime = ((System.Windows.Controls.TextBlock)(this.FindName("StartTime")));
            this.ArtistEventsButton = ((System.Windows.Controls.Button)(this.FindName("ArtistEventsButton")));
            this.VenueGigsButton = ((System.Windows.Controls.Button)(this.FindName("VenueGigsButton")));
            this.MapButton = ((System.Windows.Controls.Button)(this.FindName("MapButton")));
            this.CallVenueButton = ((System.Windows.Controls.Button)(this.FindName("CallVenueButton")));
            this.TicketsPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("TicketsPivotItem")));
            this.TicketProvidersList = ((System.Windows.Controls.ItemsControl)(this.FindName("TicketProvidersList")));
        }
    }
}
