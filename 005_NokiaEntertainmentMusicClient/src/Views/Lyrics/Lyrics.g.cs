// Generated part of Views/Lyrics/Lyrics.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.Lyrics
{
    partial class Lyrics : global::Nokia.Entertainment.Music.Client.UserControls.MusicUserControl
    {
        internal global::Nokia.Entertainment.Music.Client.UserControls.LyricListView LyricsList;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/Lyrics/Lyrics.xaml"));
            LyricsList = (global::Nokia.Entertainment.Music.Client.UserControls.LyricListView)this.FindName("LyricsList");
        }
    }
}
