namespace Nokia.Utilities.TileRenderer {
    /// <summary>
    /// Generated part of TileRenderer8.xaml: loads the markup and binds the named elements.
    /// </summary>
    public partial class TileRenderer8 : System.Windows.Controls.UserControl {

        internal System.Windows.Controls.UserControl ControlRoot;

        internal System.Windows.Controls.Grid LayoutRoot;

        internal System.Windows.Controls.Grid ImageClip;

        internal System.Windows.Controls.Image ImageControl;

        internal System.Windows.Media.Imaging.BitmapImage ImageBitmapSource;

        internal System.Windows.Controls.Grid TitleImageClip;

        internal System.Windows.Controls.Image TitleImageControl;

        internal System.Windows.Shapes.Rectangle TitleBackground;

        internal System.Windows.Controls.TextBlock TitleTextBlock;

        private bool _contentLoaded;

        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Utilities.UI;component/TileRenderer/TileRenderer8.xaml", System.UriKind.Relative));
            this.ControlRoot = ((System.Windows.Controls.UserControl)(this.FindName("ControlRoot")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.ImageClip = ((System.Windows.Controls.Grid)(this.FindName("ImageClip")));
            this.ImageControl = ((System.Windows.Controls.Image)(this.FindName("ImageControl")));
            this.ImageBitmapSource = ((System.Windows.Media.Imaging.BitmapImage)(this.FindName("ImageBitmapSource")));
            this.TitleImageClip = ((System.Windows.Controls.Grid)(this.FindName("TitleImageClip")));
            this.TitleImageControl = ((System.Windows.Controls.Image)(this.FindName("TitleImageControl")));
            this.TitleBackground = ((System.Windows.Shapes.Rectangle)(this.FindName("TitleBackground")));
            this.TitleTextBlock = ((System.Windows.Controls.TextBlock)(this.FindName("TitleTextBlock")));
        }
    }
}
