// Generated part of Views/Radio/RadioStations.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.Radio
{
    partial class RadioStations : global::Nokia.Entertainment.Music.Client.Views.Radio.RadioStationsTypeDef
    {
        internal global::Windows.UI.Xaml.Controls.GridView Stations;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/Radio/RadioStations.xaml"));
            Stations = (global::Windows.UI.Xaml.Controls.GridView)this.FindName("Stations");
        }
    }
}
