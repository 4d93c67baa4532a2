namespace Nokia.Media.MusicClient.Pages.Debugging {
    
    
    /// <summary>
    /// DebugMenuPage
    /// </summary>
    [CoverageExcludeAttribute()]
    public partial class DebugMenuPage : Nokia.Media.MusicClient.Pages.Debugging.DebugMenuPageCore {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal Microsoft.Phone.Controls.Panorama HomePanorama;
        
        internal System.Windows.Controls.Button LogLink;
        
        internal System.Windows.Controls.Button ExpireLink;
        
        internal System.Windows.Controls.Button DeleteCachedDnaLink;
        
        internal System.Windows.Controls.Button ReadDeviceEntitlementLink;
        
        internal System.Windows.Controls.Button ForceDeviceEntitlementsRefreshLink;
        
        internal System.Windows.Controls.Button SignInLink;
        
        internal System.Windows.Controls.Button ShowUserAgentHeaderLink;
        
        internal System.Windows.Controls.Button ShowDeviceInfoLink;
        
        internal System.Windows.Controls.Button ShowPremiumPanoLink;
        
        internal System.Windows.Controls.Button StopNpsNags;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/Debugging/DebugMenuPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.HomePanorama = ((Microsoft.Phone.Controls.Panorama)(this.FindName("HomePanorama")));
            this.LogLink = ((System.Windows.Controls.Button)(this.FindName("LogLink")));
            this.ExpireLink = ((System.Windows.Controls.Button)(this.FindName("ExpireLink")));
            this.DeleteCachedDnaLink = ((System.Windows.Controls.Button)(this.FindName("DeleteCachedDnaLink")));
            this.ReadDeviceEntitlementLink = ((System.Windows.Controls.Button)(this.FindName("ReadDeviceEntitlementLink")));
            this.ForceDeviceEntitlementsRefreshLink = ((System.Windows.Controls.Button)(this.FindName("ForceDeviceEntitlementsRefreshLink")));
            this.SignInLink = ((System.Windows.Controls.Button)(this.FindName("SignInLink")));
            this.ShowUserAgentHeaderLink = ((System.Windows.Controls.Button)(this.FindName("ShowUserAgentHeaderLink")));
            this.ShowDeviceInfoLink = ((System.Windows.Controls.Button)(this.FindName("ShowDeviceInfoLink")));
            this.ShowPremiumPanoLink = ((System.Windows.Controls.Button)(this.FindName("ShowPremiumPanoLink")));
            this.StopNpsNags = ((System.Windows.Controls.Button)(this.FindName("StopNpsNags")));
        }
    }
}
