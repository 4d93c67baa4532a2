// Generated part of Views/Player/Player.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.Player
{
    partial class Player : global::Nokia.Entertainment.Music.Client.UserControls.MusicUserControl
    {
        internal global::Windows.UI.Xaml.Media.Animation.Storyboard FadeInPlaylistName;
        internal global::Windows.UI.Xaml.Media.Animation.Storyboard FadeInQualityText;
        internal global::Windows.UI.Xaml.Media.Animation.Storyboard ScrollOut;
        internal global::Windows.UI.Xaml.Media.Animation.Storyboard ScrollIn;
        internal global::Windows.UI.Xaml.Controls.TextBlock PlaylistText;
        internal global::Windows.UI.Xaml.Controls.StackPanel TrackPanel;
        internal global::Windows.UI.Xaml.Controls.TextBlock TrackName;
        internal global::Windows.UI.Xaml.Controls.TextBlock ArtistName;
        internal global::Windows.UI.Xaml.Controls.TextBlock QualityText;
        internal global::Nokia.Entertainment.Music.Client.Views.Player.PlayerTransportControls TransportControls;
        internal global::Nokia.Entertainment.Music.Client.Views.Lyrics.Lyrics LyricsControl;
        internal global::Windows.UI.Xaml.Controls.GridView PlayerRelatedStationsGridView;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/Player/Player.xaml"));
            FadeInPlaylistName = (global::Windows.UI.Xaml.Media.Animation.Storyboard)this.FindName("FadeInPlaylistName");
            FadeInQualityText = (global::Windows.UI.Xaml.Media.Animation.Storyboard)this.FindName("FadeInQualityText");
            ScrollOut = (global::Windows.UI.Xaml.Media.Animation.Storyboard)this.FindName("ScrollOut");
            ScrollIn = (global::Windows.UI.Xaml.Media.Animation.Storyboard)this.FindName("ScrollIn");
            PlaylistText = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("PlaylistText");
            TrackPanel = (global::Windows.UI.Xaml.Controls.StackPanel)this.FindName("TrackPanel");
            TrackName = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("TrackName");
            ArtistName = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("ArtistName");
            QualityText = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("QualityText");
            TransportControls = (global::Nokia.Entertainment.Music.Client.Views.Player.PlayerTransportControls)this.FindName("TransportControls");
            LyricsControl = (global::Nokia.Entertainment.Music.Client.Views.Lyrics.Lyrics)this.FindName("LyricsControl");
            PlayerRelatedStationsGridView = (global::Windows.UI.Xaml.Controls.GridView)this.FindName("PlayerRelatedStationsGridView");
        }
    }
}
