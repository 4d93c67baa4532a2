/*
 * View model for the search control that turns search box actions into navigation. A chosen
 * suggestion opens the artist details page by name, a submitted query opens the search results
 * page, and suggestion requests are handed to the injected ApplicationSearch.
 */
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Views.Search;
using Nokia.Music.Features.Navigation;
using Windows.ApplicationModel.Search;

namespace Nokia.Entertainment.Music.Client.ViewModels.Store
{
    using Analytics;
    using Models.Search;
    using Nokia.Entertainment.Music.Client.Models.Radio;
    using Nokia.Entertainment.Music.Client.PubSub;
    using Nokia.Entertainment.Music.Client.Views;
    using Nokia.Entertainment.Music.Client.Views.MoreFromArtist;
    using Nokia.Music.Features.Platform;
    using System;
    using System.Windows;

	/// <summary>
	/// The view model for the <see cref="SearchControl"/> user control
	/// </summary>
	internal sealed class SearchViewModel : ViewModelBase
	{
        [Inject]
        public IApplicationSearch ApplicationSearch { private get; set; }

        /// <summary>
		/// Initializes a new instance of the <see cref="SearchViewModel"/> class.
		/// </summary>
		/// <param name="dispatcher">The message dispatcher</param>
		public SearchViewModel(IDispatcher dispatcher)
			: base(dispatcher)
		{
		}

        internal void ArtistSearchResultChosen(string artistName)
        {
            // The id is left empty, so the artist page must identify the artist by name alone.
            var navigationParameters = NavigationParameters.ForIdAndName(string.Empty, artistName);

            Navigation.NavigateTo<ArtistDetails>(navigationParameters);
        }

        internal void SearchQuerySubmitted(string queryString)
        {
            // The raw query text travels as the navigation Id, which the results view reads as its
            // search term.
            var navigationParameters = NavigationParameters.ForId(queryString);

            Navigation.NavigateTo<SearchResultsView>(navigationParameters);
        }

        internal async Task GetSearchSuggestions(SearchSuggestionsRequest searchSuggestionsRequest, string queryString)
        {
            // ApplicationSearch is property-injected, so it must be set before suggestions are
            // requested.
            await this.ApplicationSearch.GetSearchSuggestions(searchSuggestionsRequest, queryString, false);
        }
    }
}
