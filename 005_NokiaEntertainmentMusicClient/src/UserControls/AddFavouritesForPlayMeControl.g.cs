// Generated part of UserControls/AddFavouritesForPlayMeControl.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.UserControls
{
    partial class AddFavouritesForPlayMeControl : global::Nokia.Entertainment.Music.Client.UserControls.MusicUserControl
    {
        internal global::Windows.UI.Xaml.Controls.TextBox FocusTarget;
        internal global::Windows.UI.Xaml.Controls.SearchBox AddFavouritesSearchBox;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///UserControls/AddFavouritesForPlayMeControl.xaml"));
            FocusTarget = (global::Windows.UI.Xaml.Controls.TextBox)this.FindName("FocusTarget");
            AddFavouritesSearchBox = (global::Windows.UI.Xaml.Controls.SearchBox)this.FindName("AddFavouritesSearchBox");
        }
    }
}
