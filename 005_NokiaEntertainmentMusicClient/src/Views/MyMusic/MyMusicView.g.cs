// Generated part of Views/MyMusic/MyMusicView.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.MyMusic
{
    partial class MyMusicView : global::Nokia.Entertainment.Music.Client.Views.MyMusic.MyMusicViewTypeDef
    {
        internal global::Windows.UI.Xaml.Controls.ComboBox GroupingModes;
        internal global::Windows.UI.Xaml.Controls.GridView Albums;
        internal global::Windows.UI.Xaml.Controls.ListView Songs;
        internal global::Windows.UI.Xaml.Controls.Button RefreshButton;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/MyMusic/MyMusicView.xaml"));
            GroupingModes = (global::Windows.UI.Xaml.Controls.ComboBox)this.FindName("GroupingModes");
            Albums = (global::Windows.UI.Xaml.Controls.GridView)this.FindName("Albums");
            Songs = (global::Windows.UI.Xaml.Controls.ListView)this.FindName("Songs");
            RefreshButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("RefreshButton");
        }
    }
}
