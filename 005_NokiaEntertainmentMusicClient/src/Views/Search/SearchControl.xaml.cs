using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Entertainment.Music.Client.ViewModels.Store;
using Windows.UI.Xaml.Controls;

namespace Nokia.Entertainment.Music.Client.Views.Search
{
    /// <summary>
    /// The in-app search box of the main page: suggestions (search terms and artists) as the user
    /// types; submitting opens the search results, choosing an artist suggestion opens the
    /// artist.
    /// </summary>
    internal sealed partial class SearchControl : UserControl
    {
        private readonly SearchViewModel _viewModel;

        public SearchControl()
        {
            InitializeComponent();
            _viewModel = Kernel_SearchViewModel.Get();
            DataContext = _viewModel;
            SearchBox.PlaceholderText = Translation.SearchBox_PlaceholderText;
        }

        private void OnQuerySubmitted(SearchBox sender, SearchBoxQuerySubmittedEventArgs args)
        {
            _viewModel.SearchQuerySubmitted(args.QueryText);
        }

        private async void OnSuggestionsRequested(SearchBox sender, SearchBoxSuggestionsRequestedEventArgs args)
        {
            var deferral = args.Request.GetDeferral();
            try
            {
                await _viewModel.GetSearchSuggestions(args.Request, args.QueryText);
            }
            finally
            {
                deferral.Complete();
            }
        }

        private void OnResultSuggestionChosen(SearchBox sender, SearchBoxResultSuggestionChosenEventArgs args)
        {
            _viewModel.ArtistSearchResultChosen(args.Tag);
        }
    }
}
