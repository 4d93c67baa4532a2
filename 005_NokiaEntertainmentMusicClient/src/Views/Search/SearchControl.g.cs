// Generated part of Views/Search/SearchControl.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.Search
{
    partial class SearchControl : global::Windows.UI.Xaml.Controls.UserControl
    {
        internal global::Windows.UI.Xaml.Controls.SearchBox SearchBox;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/Search/SearchControl.xaml"));
            SearchBox = (global::Windows.UI.Xaml.Controls.SearchBox)this.FindName("SearchBox");
        }
    }
}
