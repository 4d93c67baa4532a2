// Generated part of UserControls/ArtistImageFader.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.UserControls
{
    partial class ArtistImageFader : global::Nokia.Entertainment.Music.Client.UserControls.MusicUserControl
    {
        internal global::Windows.UI.Xaml.Controls.Image DefaultImageControl;
        internal global::Windows.UI.Xaml.Controls.Image ImageControl;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///UserControls/ArtistImageFader.xaml"));
            DefaultImageControl = (global::Windows.UI.Xaml.Controls.Image)this.FindName("DefaultImageControl");
            ImageControl = (global::Windows.UI.Xaml.Controls.Image)this.FindName("ImageControl");
        }
    }
}
