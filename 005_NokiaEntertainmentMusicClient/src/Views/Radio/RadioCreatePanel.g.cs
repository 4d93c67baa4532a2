// Generated part of Views/Radio/RadioCreatePanel.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.Radio
{
    partial class RadioCreatePanel : global::Nokia.Entertainment.Music.Client.UserControls.MusicUserControl
    {
        internal global::Windows.UI.Xaml.Controls.Button CreateMixButton;
        internal global::Windows.UI.Xaml.Controls.GridView CreatedStations;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/Radio/RadioCreatePanel.xaml"));
            CreateMixButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("CreateMixButton");
            CreatedStations = (global::Windows.UI.Xaml.Controls.GridView)this.FindName("CreatedStations");
        }
    }
}
