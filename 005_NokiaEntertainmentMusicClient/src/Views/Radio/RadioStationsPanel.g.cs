// Generated part of Views/Radio/RadioStationsPanel.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.Radio
{
    partial class RadioStationsPanel : global::Nokia.Entertainment.Music.Client.UserControls.MusicUserControl
    {
        internal global::Windows.UI.Xaml.Controls.Button MoreMixesButton;
        internal global::Windows.UI.Xaml.Controls.GridView Stations;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/Radio/RadioStationsPanel.xaml"));
            MoreMixesButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("MoreMixesButton");
            Stations = (global::Windows.UI.Xaml.Controls.GridView)this.FindName("Stations");
        }
    }
}
