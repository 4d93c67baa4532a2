// Generated part of Views/Favourites/AddFavouritesForPlayMeForPlayMeView.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.Favourites
{
    partial class AddFavouritesForPlayMeForPlayMeView : global::Nokia.Entertainment.Music.Client.Views.Favourites.AddFavouritesForPlayMeViewTypeDef
    {
        internal global::Windows.UI.Xaml.Controls.TextBlock WelcomeText;
        internal global::Windows.UI.Xaml.Controls.TextBox ArtistSearchBox;
        internal global::Windows.UI.Xaml.Controls.GridView ArtistList;
        internal global::Windows.UI.Xaml.Controls.Button PlayMeButton;
        internal global::Windows.UI.Xaml.Controls.Button SkipButton;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/Favourites/AddFavouritesForPlayMeForPlayMeView.xaml"));
            WelcomeText = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("WelcomeText");
            ArtistSearchBox = (global::Windows.UI.Xaml.Controls.TextBox)this.FindName("ArtistSearchBox");
            ArtistList = (global::Windows.UI.Xaml.Controls.GridView)this.FindName("ArtistList");
            PlayMeButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("PlayMeButton");
            SkipButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("SkipButton");
        }
    }
}
