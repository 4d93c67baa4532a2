namespace Nokia.Media.MusicClient.Pages.FTU {
    
    
    /// <summary>
    /// WelcomePrompt
    /// </summary>
    public partial class WelcomePrompt : Microsoft.Phone.Controls.PhoneApplicationPage {
        
        internal System.Windows.Media.Animation.Storyboard TimeoutTimer;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.TextBlock WelcomeTitle;
        
        internal Microsoft.Phone.Controls.ToggleSwitch UsageDataSwitch;
        
        internal Microsoft.Phone.Controls.ToggleSwitch LocationSwitch;
        
        internal System.Windows.Controls.HyperlinkButton TermsLink;
        
        internal System.Windows.Controls.HyperlinkButton PrivacyLink;
        
        internal System.Windows.Controls.TextBlock LoadingTasteProfile;
        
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
            this.WelcomeTitle = ((System.Windows.Controls.TextBlock)(this.FindName("WelcomeTitle")));
            this.UsageDataSwitch = ((Microsoft.Phone.Controls.ToggleSwitch)(this.FindName("UsageDataSwitch")));
            this.LocationSwitch = ((Microsoft.Phone.Controls.ToggleSwitch)(this.FindName("LocationSwitch")));
            this.TermsLink = ((System.Windows.Controls.HyperlinkButton)(this.FindName("TermsLink")));
            this.PrivacyLink = ((System.Windows.Controls.HyperlinkButton)(this.FindName("PrivacyLink")));
            this.LoadingTasteProfile = ((System.Windows.Controls.TextBlock)(this.FindName("LoadingTasteProfile")));
            this.ContinueButton = ((System.Windows.Controls.Button)(this.FindName("ContinueButton")));
        }
    }
}
