// Generated part of UserControls/ImageSlideshow.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.UserControls
{
    partial class ImageSlideshow : global::Nokia.Entertainment.Music.Client.UserControls.MusicUserControl
    {
        internal global::Windows.UI.Xaml.Media.Animation.Storyboard ShowImageOne;
        internal global::Windows.UI.Xaml.Media.Animation.Storyboard ShowImageTwo;
        internal global::Windows.UI.Xaml.Media.Animation.Storyboard HideImages;
        internal global::Windows.UI.Xaml.Controls.Grid LayoutRoot;
        internal global::Windows.UI.Xaml.Controls.Image DefaultImage;
        internal global::Windows.UI.Xaml.Controls.Image Image1;
        internal global::Windows.UI.Xaml.Controls.Image Image2;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///UserControls/ImageSlideshow.xaml"));
            ShowImageOne = (global::Windows.UI.Xaml.Media.Animation.Storyboard)this.FindName("ShowImageOne");
            ShowImageTwo = (global::Windows.UI.Xaml.Media.Animation.Storyboard)this.FindName("ShowImageTwo");
            HideImages = (global::Windows.UI.Xaml.Media.Animation.Storyboard)this.FindName("HideImages");
            LayoutRoot = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("LayoutRoot");
            DefaultImage = (global::Windows.UI.Xaml.Controls.Image)this.FindName("DefaultImage");
            Image1 = (global::Windows.UI.Xaml.Controls.Image)this.FindName("Image1");
            Image2 = (global::Windows.UI.Xaml.Controls.Image)this.FindName("Image2");
        }
    }
}
