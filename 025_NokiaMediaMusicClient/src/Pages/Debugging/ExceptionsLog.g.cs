namespace Nokia.Media.MusicClient.Pages.Debugging {
    
    
    /// <summary>
    /// ExceptionsLog
    /// </summary>
    public partial class ExceptionsLog : Nokia.Media.MusicClient.Pages.Debugging.ExceptionsLogCore {
        
        internal Nokia.Media.MusicClient.Pages.Debugging.ExceptionsLogCore PageRoot;
        
        internal System.Windows.Media.SolidColorBrush LightBoxBrush;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.TextBlock ApplicationTitle;
        
        internal System.Windows.Controls.Grid ContentPanel;
        
        internal System.Windows.Controls.CheckBox Toggle;
        
        internal System.Windows.Controls.TextBlock Details;
        
        internal System.Windows.Controls.Primitives.Popup ListPopup;
        
        internal System.Windows.Controls.ListBox ExceptionsList;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/Debugging/ExceptionsLog.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.Debugging.ExceptionsLogCore)(this.FindName("PageRoot")));
            this.LightBoxBrush = ((System.Windows.Media.SolidColorBrush)(this.FindName("LightBoxBrush")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.ApplicationTitle = ((System.Windows.Controls.TextBlock)(this.FindName("ApplicationTitle")));
            this.ContentPanel = ((System.Windows.Controls.Grid)(this.FindName("ContentPanel")));
            this.Toggle = ((System.Windows.Controls.CheckBox)(this.FindName("Toggle")));
            this.Details = ((System.Windows.Controls.TextBlock)(this.FindName("Details")));
            this.ListPopup = ((System.Windows.Controls.Primitives.Popup)(this.FindName("ListPopup")));
            this.ExceptionsList = ((System.Windows.Controls.ListBox)(this.FindName("ExceptionsList")));
        }
    }
}
