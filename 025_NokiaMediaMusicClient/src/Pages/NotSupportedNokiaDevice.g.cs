namespace Nokia.Media.MusicClient.Pages {
    
    
    /// <summary>
    /// NotSupportedNokiaDevice
    /// </summary>
    [CoverageExcludeAttribute()]
    public partial class NotSupportedNokiaDevice : Microsoft.Phone.Controls.PhoneApplicationPage {
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/NotSupported/NotSupportedDevice.xaml", System.UriKind.Relative));
        }
    }
}
