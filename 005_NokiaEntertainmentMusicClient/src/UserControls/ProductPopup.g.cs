// Generated part of UserControls/ProductPopup.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.UserControls
{
    partial class ProductPopup : global::Nokia.Entertainment.Music.Client.UserControls.MusicUserControl
    {
        internal global::Windows.UI.Xaml.Media.Animation.Storyboard ShowPopup;
        internal global::Windows.UI.Xaml.Media.Animation.Storyboard HidePopup;
        internal global::Windows.UI.Xaml.Media.Animation.Storyboard ShowOverlay;
        internal global::Windows.UI.Xaml.Media.Animation.Storyboard HideOverlay;
        internal global::Windows.UI.Xaml.Controls.Grid Overlay;
        internal global::Windows.UI.Xaml.Controls.Primitives.Popup ThePopup;
        internal global::Nokia.Entertainment.Music.Client.UserControls.ImageFader ArtistPopupImageFader;
        internal global::Windows.UI.Xaml.Controls.Button PurchaseAlbumButton;
        internal global::Windows.UI.Xaml.Controls.ListView SongsList;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///UserControls/ProductPopup.xaml"));
            ShowPopup = (global::Windows.UI.Xaml.Media.Animation.Storyboard)this.FindName("ShowPopup");
            HidePopup = (global::Windows.UI.Xaml.Media.Animation.Storyboard)this.FindName("HidePopup");
            ShowOverlay = (global::Windows.UI.Xaml.Media.Animation.Storyboard)this.FindName("ShowOverlay");
            HideOverlay = (global::Windows.UI.Xaml.Media.Animation.Storyboard)this.FindName("HideOverlay");
            Overlay = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("Overlay");
            ThePopup = (global::Windows.UI.Xaml.Controls.Primitives.Popup)this.FindName("ThePopup");
            ArtistPopupImageFader = (global::Nokia.Entertainment.Music.Client.UserControls.ImageFader)this.FindName("ArtistPopupImageFader");
            PurchaseAlbumButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("PurchaseAlbumButton");
            SongsList = (global::Windows.UI.Xaml.Controls.ListView)this.FindName("SongsList");
        }
    }
}
