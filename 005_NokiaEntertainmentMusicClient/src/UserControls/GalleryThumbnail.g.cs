// Generated part of UserControls/GalleryThumbnail.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.UserControls
{
    partial class GalleryThumbnail : global::Windows.UI.Xaml.Controls.UserControl
    {
        internal global::Windows.UI.Xaml.Media.Animation.Storyboard ImageRotation;
        internal global::Windows.UI.Xaml.Media.Animation.Storyboard StaticImageCounter;
        internal global::Windows.UI.Xaml.Media.Animation.Storyboard ShowFrontImage;
        internal global::Windows.UI.Xaml.Controls.Grid LayoutRoot;
        internal global::Windows.UI.Xaml.Controls.Image StaticImage;
        internal global::Windows.UI.Xaml.Controls.Image BackgroundImage;
        internal global::Windows.UI.Xaml.Controls.Image ForegroundImage;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///UserControls/GalleryThumbnail.xaml"));
            ImageRotation = (global::Windows.UI.Xaml.Media.Animation.Storyboard)this.FindName("ImageRotation");
            StaticImageCounter = (global::Windows.UI.Xaml.Media.Animation.Storyboard)this.FindName("StaticImageCounter");
            ShowFrontImage = (global::Windows.UI.Xaml.Media.Animation.Storyboard)this.FindName("ShowFrontImage");
            LayoutRoot = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("LayoutRoot");
            StaticImage = (global::Windows.UI.Xaml.Controls.Image)this.FindName("StaticImage");
            BackgroundImage = (global::Windows.UI.Xaml.Controls.Image)this.FindName("BackgroundImage");
            ForegroundImage = (global::Windows.UI.Xaml.Controls.Image)this.FindName("ForegroundImage");
        }
    }
}
