// Generated part of Views/Radio/RadioHistory.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.Radio
{
    partial class RadioHistory : global::Nokia.Entertainment.Music.Client.UserControls.MusicUserControl
    {
        internal global::Windows.UI.Xaml.Controls.Primitives.Popup HistoryPopup;
        internal global::Windows.UI.Xaml.Controls.ListView HistoryGroups;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/Radio/RadioHistory.xaml"));
            HistoryPopup = (global::Windows.UI.Xaml.Controls.Primitives.Popup)this.FindName("HistoryPopup");
            HistoryGroups = (global::Windows.UI.Xaml.Controls.ListView)this.FindName("HistoryGroups");
        }
    }
}
