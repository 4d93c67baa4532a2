namespace Nokia.Media.MusicClient.Pages.Settings {
    
    
    /// <summary>
    /// VoucherRedeemed
    /// </summary>
    public partial class VoucherRedeemed : Nokia.Media.MusicClient.Pages.Settings.VoucherRedeemedCore {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.Button OkButton;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/Settings/VoucherRedeemed.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.OkButton = ((System.Windows.Controls.Button)(this.FindName("OkButton")));
        }
    }
}
