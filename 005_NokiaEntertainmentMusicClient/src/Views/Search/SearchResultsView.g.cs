// Generated part of Views/Search/SearchResultsView.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.Search
{
    partial class SearchResultsView : global::Nokia.Entertainment.Music.Client.Views.Search.SearchResultsViewTypeDef
    {
        internal global::Windows.UI.Xaml.Controls.TextBlock ResultsTitle;
        internal global::Windows.UI.Xaml.Controls.TextBlock SearchState;
        internal global::Windows.UI.Xaml.Controls.ListView Groups;
        internal global::Windows.UI.Xaml.Controls.GridView Results;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/Search/SearchResultsView.xaml"));
            ResultsTitle = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("ResultsTitle");
            SearchState = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("SearchState");
            Groups = (global::Windows.UI.Xaml.Controls.ListView)this.FindName("Groups");
            Results = (global::Windows.UI.Xaml.Controls.GridView)this.FindName("Results");
        }
    }
}
