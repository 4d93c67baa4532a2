using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.ViewModels.Store;
using Nokia.Music.Features.Navigation;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace Nokia.Entertainment.Music.Client.Views.Search
{
    /// <summary>
    /// The search results page (from the search charm or the in-app search box): the results
    /// grouped by kind (artists, albums, songs, mixes); the active group's items are listed, and
    /// choosing one plays the mix or opens the artist or product.
    /// </summary>
    internal sealed partial class SearchResultsView : SearchResultsViewTypeDef
    {
        private SearchResultsViewModel _viewModel;

        public SearchResultsView()
        {
            InitializeComponent();
        }

        protected override SearchResultsViewModel ViewModel
        {
            get { return _viewModel ?? (_viewModel = Kernel_SearchResultsViewModel.Get()); }
        }

        protected override async void LoadDataForView(INavigationParameters parameters)
        {
            DataContext = ViewModel;
            await ViewModel.SearchAsync(parameters != null ? parameters.TryGetId() : null);
        }

        protected override void CleanDataFromView(NavigationMode navigationMode)
        {
            ViewModel.DeselectAll();
        }

        private void OnResultClick(object sender, ItemClickEventArgs e)
        {
            ViewModel.ResultSelectedCommand.Execute(e.ClickedItem);
        }
    }
}
