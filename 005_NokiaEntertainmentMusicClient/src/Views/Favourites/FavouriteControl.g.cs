// Generated part of Views/Favourites/FavouriteControl.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.Favourites
{
    partial class FavouriteControl : global::Nokia.Entertainment.Music.Client.UserControls.MusicUserControl
    {
        internal global::Windows.UI.Xaml.Controls.Primitives.ToggleButton FavouriteButton;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/Favourites/FavouriteControl.xaml"));
            FavouriteButton = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)this.FindName("FavouriteButton");
        }
    }
}
