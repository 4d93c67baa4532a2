// Generated part of Views/MyMusic/MyMusicPanel.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.MyMusic
{
    partial class MyMusicPanel : global::Nokia.Entertainment.Music.Client.UserControls.MusicUserControl
    {
        internal global::Windows.UI.Xaml.DataTemplate MyMusicItemSmallTemplate;
        internal global::Windows.UI.Xaml.Controls.Button SeeAllMyMusicButton;
        internal global::Windows.UI.Xaml.Controls.GridView RecentAlbumList;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/MyMusic/MyMusicPanel.xaml"));
            MyMusicItemSmallTemplate = (global::Windows.UI.Xaml.DataTemplate)this.FindName("MyMusicItemSmallTemplate");
            SeeAllMyMusicButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("SeeAllMyMusicButton");
            RecentAlbumList = (global::Windows.UI.Xaml.Controls.GridView)this.FindName("RecentAlbumList");
        }
    }
}
