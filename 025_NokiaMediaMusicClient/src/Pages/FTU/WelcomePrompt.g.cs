namespace Nokia.Media.MusicClient.Pages.FTU {
    
    
    /// <summary>
    /// WelcomePrompt
    /// </summary>
    [CoverageExcludeAttribute()]
    public partial class WelcomePrompt : Microsoft.Phone.Controls.PhoneApplicationPage {
        
        internal System.Windows.Media.Animation.Storyboard TimeoutTimer;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.Button ContinueButton;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/FTU/WelcomePrompt.xaml", System.UriKind.Relative));
            this.TimeoutTimer = ((System.Windows.Media.Animation.Storyboard)(this.FindName("TimeoutTimer")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.ContinueButton = ((System.Windows.Controls.Button)(this.FindName("ContinueButton")));
        }
    }
}
