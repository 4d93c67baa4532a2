namespace Nokia.OPE.OpeUI.UIControls {
    
    
    /// <summary>
    /// Footer
    /// </summary>
    public partial class Footer : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.UserControl ControlRoot;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.OPE.OpeUI;component/UIControls/Footer.xaml", System.UriKind.Relative));
            this.ControlRoot = ((System.Windows.Controls.UserControl)(this.FindName("ControlRoot")));
        }
    }
}
