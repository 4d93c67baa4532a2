namespace Nokia.Media.MusicClient.UIControls {
    
    
    /// <summary>
    /// FavouriteButton
    /// </summary>
    [CoverageExcludeAttribute()]
    public partial class FavouriteButton : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.UserControl ControlRoot;
        
        internal System.Windows.Controls.Grid LayoutRootButton;
        
        internal System.Windows.VisualStateGroup FavouriteType;
        
        internal System.Windows.VisualState NoFavourite;
        
        internal System.Windows.VisualState EntityNotFound;
        
        internal System.Windows.VisualState UserFavourite;
        
        internal System.Windows.VisualState AutoFavourite;
        
        internal System.Windows.Shapes.Ellipse FavouriteSelection;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/UIControls/FavouriteButton.xaml", System.UriKind.Relative));
            this.ControlRoot = ((System.Windows.Controls.UserControl)(this.FindName("ControlRoot")));
            this.LayoutRootButton = ((System.Windows.Controls.Grid)(this.FindName("LayoutRootButton")));
            this.FavouriteType = ((System.Windows.VisualStateGroup)(this.FindName("FavouriteType")));
            this.NoFavourite = ((System.Windows.VisualState)(this.FindName("NoFavourite")));
            this.EntityNotFound = ((System.Windows.VisualState)(this.FindName("EntityNotFound")));
            this.UserFavourite = ((System.Windows.VisualState)(this.FindName("UserFavourite")));
            this.AutoFavourite = ((System.Windows.VisualState)(this.FindName("AutoFavourite")));
            this.FavouriteSelection = ((System.Windows.Shapes.Ellipse)(this.FindName("FavouriteSelection")));
        }
    }
}
