// Generated part of Views/Player/PlayerTransportControls.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.Player
{
    partial class PlayerTransportControls : global::Nokia.Entertainment.Music.Client.UserControls.MusicUserControl
    {
        internal global::Windows.UI.Xaml.Controls.ProgressBar RadioProgressBar;
        internal global::Nokia.Entertainment.Music.Client.Views.Player.PlayerSlider TrackSlider;
        internal global::Nokia.Entertainment.Music.Client.UserControls.SmartButton SkipBack;
        internal global::Nokia.Entertainment.Music.Client.UserControls.SmartButton Play;
        internal global::Nokia.Entertainment.Music.Client.UserControls.SmartButton Pause;
        internal global::Nokia.Entertainment.Music.Client.UserControls.SmartButton SkipForward;
        internal global::Windows.UI.Xaml.Controls.Grid QueueButtons;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/Player/PlayerTransportControls.xaml"));
            RadioProgressBar = (global::Windows.UI.Xaml.Controls.ProgressBar)this.FindName("RadioProgressBar");
            TrackSlider = (global::Nokia.Entertainment.Music.Client.Views.Player.PlayerSlider)this.FindName("TrackSlider");
            SkipBack = (global::Nokia.Entertainment.Music.Client.UserControls.SmartButton)this.FindName("SkipBack");
            Play = (global::Nokia.Entertainment.Music.Client.UserControls.SmartButton)this.FindName("Play");
            Pause = (global::Nokia.Entertainment.Music.Client.UserControls.SmartButton)this.FindName("Pause");
            SkipForward = (global::Nokia.Entertainment.Music.Client.UserControls.SmartButton)this.FindName("SkipForward");
            QueueButtons = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("QueueButtons");
        }
    }
}
