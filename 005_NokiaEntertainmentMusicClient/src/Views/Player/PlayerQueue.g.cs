// Generated part of Views/Player/PlayerQueue.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.Player
{
    partial class PlayerQueue : global::Nokia.Entertainment.Music.Client.UserControls.MusicUserControl
    {
        internal global::Windows.UI.Xaml.DataTemplate QueueItemTemplate;
        internal global::Windows.UI.Xaml.Media.Animation.Storyboard ShowOverlay;
        internal global::Windows.UI.Xaml.Media.Animation.Storyboard HideOverlay;
        internal global::Windows.UI.Xaml.Controls.Grid Overlay;
        internal global::Windows.UI.Xaml.Controls.Primitives.Popup QueuePopup;
        internal global::Windows.UI.Xaml.Controls.Grid QueueGrid;
        internal global::Windows.UI.Xaml.Controls.ListView Queue;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/Player/PlayerQueue.xaml"));
            QueueItemTemplate = (global::Windows.UI.Xaml.DataTemplate)this.FindName("QueueItemTemplate");
            ShowOverlay = (global::Windows.UI.Xaml.Media.Animation.Storyboard)this.FindName("ShowOverlay");
            HideOverlay = (global::Windows.UI.Xaml.Media.Animation.Storyboard)this.FindName("HideOverlay");
            Overlay = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("Overlay");
            QueuePopup = (global::Windows.UI.Xaml.Controls.Primitives.Popup)this.FindName("QueuePopup");
            QueueGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("QueueGrid");
            Queue = (global::Windows.UI.Xaml.Controls.ListView)this.FindName("Queue");
        }
    }
}
