namespace Nokia.Media.MusicClient.UIControls {
    
    
    /// <summary>
    /// GalleryThumbnail
    /// </summary>
    [CoverageExcludeAttribute()]
    public partial class GalleryThumbnail : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.UserControl ControlRoot;
        
        internal System.Windows.Media.Animation.Storyboard ImageRotation;
        
        internal System.Windows.Media.Animation.Storyboard StaticImageCounter;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal Nokia.Media.MusicClient.UIControls.CachedImage StaticImage;
        
        internal Nokia.Media.MusicClient.UIControls.CachedImage BackgroundImage;
        
        internal Nokia.Media.MusicClient.UIControls.CachedImage ForegroundImage;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/UIControls/GalleryThumbnail.xaml", System.UriKind.Relative));
            this.ControlRoot = ((System.Windows.Controls.UserControl)(this.FindName("ControlRoot")));
            this.ImageRotation = ((System.Windows.Media.Animation.Storyboard)(this.FindName("ImageRotation")));
            this.StaticImageCounter = ((System.Windows.Media.Animation.Storyboard)(this.FindName("StaticImageCounter")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.StaticImage = ((Nokia.Media.MusicClient.UIControls.CachedImage)(this.FindName("StaticImage")));
            this.BackgroundImage = ((Nokia.Media.MusicClient.UIControls.CachedImage)(this.FindName("BackgroundImage")));
            this.ForegroundImage = ((Nokia.Media.MusicClient.UIControls.CachedImage)(this.FindName("ForegroundImage")));
        }
    }
}
