// Generated part of Views/Radio/RadioCreateView.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.Radio
{
    partial class RadioCreateView : global::Nokia.Entertainment.Music.Client.UserControls.MusicUserControl
    {
        internal global::Windows.UI.Xaml.VisualStateGroup VisibleStates;
        internal global::Windows.UI.Xaml.VisualState Visible;
        internal global::Windows.UI.Xaml.VisualState Hidden;
        internal global::Windows.UI.Xaml.Controls.TextBlock CreateState;
        internal global::Windows.UI.Xaml.Controls.TextBox CreatePanelSearchBox;
        internal global::Windows.UI.Xaml.Controls.ListView ArtistSuggestions;
        internal global::Windows.UI.Xaml.Controls.GridView ChosenArtists;
        internal global::Windows.UI.Xaml.Controls.Button RemoveArtistsButton;
        internal global::Windows.UI.Xaml.Controls.Button PlayMixButton;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/Radio/RadioCreateView.xaml"));
            VisibleStates = (global::Windows.UI.Xaml.VisualStateGroup)this.FindName("VisibleStates");
            Visible = (global::Windows.UI.Xaml.VisualState)this.FindName("Visible");
            Hidden = (global::Windows.UI.Xaml.VisualState)this.FindName("Hidden");
            CreateState = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("CreateState");
            CreatePanelSearchBox = (global::Windows.UI.Xaml.Controls.TextBox)this.FindName("CreatePanelSearchBox");
            ArtistSuggestions = (global::Windows.UI.Xaml.Controls.ListView)this.FindName("ArtistSuggestions");
            ChosenArtists = (global::Windows.UI.Xaml.Controls.GridView)this.FindName("ChosenArtists");
            RemoveArtistsButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("RemoveArtistsButton");
            PlayMixButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("PlayMixButton");
        }
    }
}
