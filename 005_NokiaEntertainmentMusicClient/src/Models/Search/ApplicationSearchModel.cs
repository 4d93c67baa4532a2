/*
 * Fills a Windows search-pane suggestion request for a query. A deferral holds the request open
 * while the code awaits up to three lookups. If an artist is found, it is appended first as a
 * result suggestion with artwork, followed by a separator. Then either artist or store text
 * suggestions are appended, depending on artistsOnly. The three providers are set by injection and
 * must be assigned before a call.
 */
using System;
using System.Threading.Tasks;
using Windows.ApplicationModel.Search;
using Nokia.Music.Features.Data;

namespace Nokia.Entertainment.Music.Client.Models.Search
{
    internal sealed class ApplicationSearchModel : IApplicationSearch
    {
        [Inject]
        public IStoreItemSearchProvider StoreItemSearchProvider { private get; set; }

        [Inject]
        public IStoreSearchSuggestions StoreSearchSuggestions { private get; set; }

        [Inject]
        public IArtistSearchSuggestions ArtistSearchSuggestions { private get; set; }

        public async Task GetSearchSuggestions(SearchSuggestionsRequest request, string query, bool artistsOnly = false)
        {
            // An empty or null query returns before any deferral is taken, so nothing is appended.
            if (string.IsNullOrEmpty(query))
            {
                return;
            }

            // The deferral keeps the request open across the awaits below, and Complete at the end
            // releases it.
            SearchSuggestionsRequestDeferral deferral = request.GetDeferral();
            SearchSuggestionCollection suggestions = request.SearchSuggestionCollection;

            var searchResults = await StoreItemSearchProvider.SearchForArtist(query, 1);

            // Only the first returned artist is used, and its name serves as text, tag and image
            // description.
            if (searchResults != null && searchResults.Count > 0)
            {
                // When the artist has no 200x200 artwork URL, a packaged default image is used
                // instead.
                var artistArtwork = Windows.Storage.Streams.RandomAccessStreamReference.CreateFromUri(new Uri(searchResults[0].Artwork200x200 ?? "ms-appx:///Assets/W8_Music_asset_DefaulPackArt_100px.png"));
                suggestions.AppendResultSuggestion(searchResults[0].Name, string.Empty, searchResults[0].Name, artistArtwork, searchResults[0].Name);
                suggestions.AppendSearchSeparator(string.Empty);
            }

            if (artistsOnly)
            {
                var artistSuggestions = await ArtistSearchSuggestions.GetSuggestions(query);
                if (artistSuggestions != null && artistSuggestions.Count > 0)
                {
                    suggestions.AppendQuerySuggestions(artistSuggestions);
                }
            }
            else
            {
                var storeSuggestions = await StoreSearchSuggestions.GetSuggestions(query);
                if (storeSuggestions != null && storeSuggestions.Count > 0)
                {
                    suggestions.AppendQuerySuggestions(storeSuggestions);
                }
            }
            deferral.Complete();
        }

    }
}
