namespace Nokia.Media.MusicClient.UIControls {
    
    
    /// <summary>
    /// LargeTextBlock
    /// </summary>
    [CoverageExcludeAttribute()]
    public partial class LargeTextBlock : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.StackPanel StackPanel;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/UIControls/LargeTextBlock.xaml", System.UriKind.Relative));
            this.StackPanel = ((System.Windows.Controls.StackPanel)(this.FindName("StackPanel")));
        }
    }
}
