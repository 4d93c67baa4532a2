// Generated part of Views/MainPage.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views
{
    partial class MainPage : global::Nokia.Entertainment.Music.Client.Views.MainPageTypeDef
    {
        internal global::Nokia.Entertainment.Music.Client.UserControls.ArtistImageFader BackgroundImage;
        internal global::Windows.UI.Xaml.Controls.Hub MainHub;
        internal global::Nokia.Entertainment.Music.Client.Views.Search.SearchControl SearchControl;
        internal global::Windows.UI.Xaml.Controls.Button InboxButton;
        internal global::Windows.UI.Xaml.Controls.HubSection PlayerHubSection;
        internal global::Windows.UI.Xaml.Controls.HubSection RecentMixesHubSection;
        internal global::Windows.UI.Xaml.Controls.HubSection CreateMixHubSection;
        internal global::Windows.UI.Xaml.Controls.HubSection FeaturedMixesHubSection;
        internal global::Windows.UI.Xaml.Controls.HubSection MyMusicHubSection;
        internal global::Windows.UI.Xaml.Controls.HubSection OfflineHubSection;
        internal global::Windows.UI.Xaml.Controls.StackPanel stackPanelApplicationUpdate;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/MainPage.xaml"));
            BackgroundImage = (global::Nokia.Entertainment.Music.Client.UserControls.ArtistImageFader)this.FindName("BackgroundImage");
            MainHub = (global::Windows.UI.Xaml.Controls.Hub)this.FindName("MainHub");
            SearchControl = (global::Nokia.Entertainment.Music.Client.Views.Search.SearchControl)this.FindName("SearchControl");
            InboxButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("InboxButton");
            PlayerHubSection = (global::Windows.UI.Xaml.Controls.HubSection)this.FindName("PlayerHubSection");
            RecentMixesHubSection = (global::Windows.UI.Xaml.Controls.HubSection)this.FindName("RecentMixesHubSection");
            CreateMixHubSection = (global::Windows.UI.Xaml.Controls.HubSection)this.FindName("CreateMixHubSection");
            FeaturedMixesHubSection = (global::Windows.UI.Xaml.Controls.HubSection)this.FindName("FeaturedMixesHubSection");
            MyMusicHubSection = (global::Windows.UI.Xaml.Controls.HubSection)this.FindName("MyMusicHubSection");
            OfflineHubSection = (global::Windows.UI.Xaml.Controls.HubSection)this.FindName("OfflineHubSection");
            stackPanelApplicationUpdate = (global::Windows.UI.Xaml.Controls.StackPanel)this.FindName("stackPanelApplicationUpdate");
        }
    }
}
