// Generated part of Views/MoreFromArtist/ArtistBio.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.MoreFromArtist
{
    partial class ArtistBio : global::Nokia.Entertainment.Music.Client.UserControls.MusicUserControl
    {
        internal global::Windows.UI.Xaml.Controls.ScrollViewer Biography;
        internal global::Windows.UI.Xaml.Controls.TextBlock BiographyText;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/MoreFromArtist/ArtistBio.xaml"));
            Biography = (global::Windows.UI.Xaml.Controls.ScrollViewer)this.FindName("Biography");
            BiographyText = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("BiographyText");
        }
    }
}
