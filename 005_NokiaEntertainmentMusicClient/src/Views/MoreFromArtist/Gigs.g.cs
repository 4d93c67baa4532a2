// Generated part of Views/MoreFromArtist/Gigs.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.MoreFromArtist
{
    partial class Gigs : global::Nokia.Entertainment.Music.Client.UserControls.MusicUserControl
    {
        internal global::Windows.UI.Xaml.Controls.ListView GigList;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/MoreFromArtist/Gigs.xaml"));
            GigList = (global::Windows.UI.Xaml.Controls.ListView)this.FindName("GigList");
        }
    }
}
