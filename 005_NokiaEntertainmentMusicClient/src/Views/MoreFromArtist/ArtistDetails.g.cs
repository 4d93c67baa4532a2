// Generated part of Views/MoreFromArtist/ArtistDetails.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.MoreFromArtist
{
    partial class ArtistDetails : global::Nokia.Entertainment.Music.Client.Views.MoreFromArtist.ArtistDetailsTypeDef
    {
        internal global::Windows.UI.Xaml.Controls.Grid LayoutRoot;
        internal global::Windows.UI.Xaml.DataTemplate StoreSongTemplate;
        internal global::Windows.UI.Xaml.DataTemplate StoreAlbumTemplate;
        internal global::Windows.UI.Xaml.Media.Animation.Storyboard DisplayImageControl;
        internal global::Nokia.Entertainment.Music.Client.UserControls.ImageSlideshow Slideshow;
        internal global::Windows.UI.Xaml.Controls.Hub ArtistHub;
        internal global::Windows.UI.Xaml.Controls.TextBlock ArtistName;
        internal global::Nokia.Entertainment.Music.Client.Views.Favourites.FavouriteControl Favourite;
        internal global::Windows.UI.Xaml.Controls.Button PlayArtistMixButton;
        internal global::Windows.UI.Xaml.Controls.Button GalleryButton;
        internal global::Windows.UI.Xaml.Controls.HubSection MixesHubSection;
        internal global::Windows.UI.Xaml.Controls.HubSection TweetsHubSection;
        internal global::Windows.UI.Xaml.Controls.HubSection BioHubSection;
        internal global::Windows.UI.Xaml.Controls.HubSection TopAlbumsHubSection;
        internal global::Windows.UI.Xaml.Controls.HubSection TopSongsHubSection;
        internal global::Windows.UI.Xaml.Controls.HubSection GigsHubSection;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/MoreFromArtist/ArtistDetails.xaml"));
            LayoutRoot = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("LayoutRoot");
            StoreSongTemplate = (global::Windows.UI.Xaml.DataTemplate)this.FindName("StoreSongTemplate");
            StoreAlbumTemplate = (global::Windows.UI.Xaml.DataTemplate)this.FindName("StoreAlbumTemplate");
            DisplayImageControl = (global::Windows.UI.Xaml.Media.Animation.Storyboard)this.FindName("DisplayImageControl");
            Slideshow = (global::Nokia.Entertainment.Music.Client.UserControls.ImageSlideshow)this.FindName("Slideshow");
            ArtistHub = (global::Windows.UI.Xaml.Controls.Hub)this.FindName("ArtistHub");
            ArtistName = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("ArtistName");
            Favourite = (global::Nokia.Entertainment.Music.Client.Views.Favourites.FavouriteControl)this.FindName("Favourite");
            PlayArtistMixButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("PlayArtistMixButton");
            GalleryButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("GalleryButton");
            MixesHubSection = (global::Windows.UI.Xaml.Controls.HubSection)this.FindName("MixesHubSection");
            TweetsHubSection = (global::Windows.UI.Xaml.Controls.HubSection)this.FindName("TweetsHubSection");
            BioHubSection = (global::Windows.UI.Xaml.Controls.HubSection)this.FindName("BioHubSection");
            TopAlbumsHubSection = (global::Windows.UI.Xaml.Controls.HubSection)this.FindName("TopAlbumsHubSection");
            TopSongsHubSection = (global::Windows.UI.Xaml.Controls.HubSection)this.FindName("TopSongsHubSection");
            GigsHubSection = (global::Windows.UI.Xaml.Controls.HubSection)this.FindName("GigsHubSection");
        }
    }
}
