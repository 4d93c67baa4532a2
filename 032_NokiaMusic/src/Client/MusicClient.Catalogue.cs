using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Music.Commands;
using Nokia.Music.Private.Commands;
using Nokia.Music.Types;

namespace Nokia.Music
{
    /// <summary>
    /// Catalogue calls: search, artists, products, genres, mixes and languages.
    /// </summary>
    public sealed partial class MusicClient
    {
        public Task<ListResponse<Artist>> SearchArtistsAsync(string searchTerm, int startIndex = 0, int itemsPerPage = 10, Guid? requestId = null, CancellationToken? cancellationToken = null)
        {
            if (string.IsNullOrEmpty(searchTerm))
            {
                throw new ArgumentNullException("searchTerm", "A search term must be supplied");
            }

            var command = new SearchCommand<Artist>(Artist.FromJToken) { SearchTerm = searchTerm, Category = Category.Artist, StartIndex = startIndex, ItemsPerPage = itemsPerPage };
            return this.RunAsync(command, cancellationToken, requestId);
        }

        public Task<ListResponse<string>> GetArtistSearchSuggestionsAsync(string searchTerm, int itemsPerPage = 3, Guid? requestId = null, CancellationToken? cancellationToken = null)
        {
            return this.SuggestionsAsync(searchTerm, Category.Artist, itemsPerPage, requestId, cancellationToken);
        }

        public Task<ListResponse<string>> GetSearchSuggestionsAsync(string searchTerm, int itemsPerPage = 3, Guid? requestId = null, CancellationToken? cancellationToken = null)
        {
            return this.SuggestionsAsync(searchTerm, null, itemsPerPage, requestId, cancellationToken);
        }

        private Task<ListResponse<string>> SuggestionsAsync(string searchTerm, Category? category, int itemsPerPage, Guid? requestId, CancellationToken? cancellationToken)
        {
            if (string.IsNullOrEmpty(searchTerm))
            {
                throw new ArgumentNullException("searchTerm", "A search term must be supplied");
            }

            var command = new CatalogueListCommand<string>("suggestions/", MusicItemParser.SuggestionFromJToken) { UsePaging = false };
            command.QueryParams.Add(new KeyValuePair<string, string>(MusicClientCommand.ParamSearchTerm, searchTerm));
            SearchCommand<string>.AddCategories(command.QueryParams, category);
            command.QueryParams.Add(new KeyValuePair<string, string>(MusicClientCommand.ParamMaxItems, itemsPerPage.ToString(CultureInfo.InvariantCulture)));
            return this.RunAsync(command, cancellationToken, requestId);
        }

        public Task<ListResponse<Artist>> GetMusicArtistSuggestionsAsync(string searchTerm, int itemsPerPage = 3, Guid? requestId = null, CancellationToken? cancellationToken = null)
        {
            var command = new MusicArtistSuggestionsCommand { SearchTerm = searchTerm, ItemsPerPage = itemsPerPage };
            return this.RunAsync(command, cancellationToken, requestId);
        }

        public Task<ListResponse<Artist>> GetArtistsAroundLocationAsync(double latitude, double longitude, int maxdistance = 10, int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null)
        {
            if (latitude < -90 || latitude > 90)
            {
                throw new ArgumentOutOfRangeException("latitude", "Latitude lies between -90 and 90");
            }

            if (longitude < -180 || longitude > 180)
            {
                throw new ArgumentOutOfRangeException("longitude", "Longitude lies between -180 and 180");
            }

            var command = new CatalogueListCommand<Artist>("creators/", Artist.FromJToken);
            command.QueryParams.Add(new KeyValuePair<string, string>(MusicClientCommand.ParamLocation, new Location(latitude, longitude).ToString()));
            command.QueryParams.Add(new KeyValuePair<string, string>("maxdistance", maxdistance.ToString(CultureInfo.InvariantCulture)));
            return this.ListAsync(command, startIndex, itemsPerPage, cancellationToken);
        }

        public Task<ListResponse<Artist>> GetTopArtistsAsync(int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null)
        {
            return this.ListAsync(new CatalogueListCommand<Artist>("creators/top/", Artist.FromJToken), startIndex, itemsPerPage, cancellationToken);
        }

        public Task<ListResponse<Artist>> GetTopArtistsForGenreAsync(string id, int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null)
        {
            var command = new CatalogueListCommand<Artist>("creators/top/", Artist.FromJToken);
            command.QueryParams.Add(new KeyValuePair<string, string>(MusicClientCommand.ParamGenre, Require(id, "id")));
            return this.ListAsync(command, startIndex, itemsPerPage, cancellationToken);
        }

        [Obsolete("This type-overloaded version will be removed in the next major version")]
        public Task<ListResponse<Artist>> GetTopArtistsForGenreAsync(Genre genre, int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null)
        {
            return this.GetTopArtistsForGenreAsync(Id(genre), startIndex, itemsPerPage, cancellationToken);
        }

        public Task<Response<Artist>> GetArtistAsync(string id, CancellationToken? cancellationToken = null)
        {
            return this.ItemAsync("creators/" + Escape(id, "id") + "/", Artist.FromJToken, cancellationToken);
        }

        public Task<ListResponse<Artist>> GetSimilarArtistsAsync(string id, int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null)
        {
            return this.ListAsync(new CatalogueListCommand<Artist>("creators/" + Escape(id, "id") + "/similar/", Artist.FromJToken), startIndex, itemsPerPage, cancellationToken);
        }

        [Obsolete("This type-overloaded version will be removed in the next major version")]
        public Task<ListResponse<Artist>> GetSimilarArtistsAsync(Artist artist, int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null)
        {
            return this.GetSimilarArtistsAsync(Id(artist, "artist"), startIndex, itemsPerPage, cancellationToken);
        }

        public Task<ListResponse<Product>> GetArtistProductsAsync(string id, Category? category = null, OrderBy? orderBy = null, SortOrder? sortOrder = null, int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null)
        {
            var command = new ArtistProductsCommand { ArtistId = id, Category = category, OrderBy = orderBy, SortOrder = sortOrder, StartIndex = startIndex, ItemsPerPage = itemsPerPage };
            return this.RunAsync(command, cancellationToken);
        }

        [Obsolete("This type-overloaded version will be removed in the next major version")]
        public Task<ListResponse<Product>> GetArtistProductsAsync(Artist artist, Category? category = null, OrderBy? orderBy = null, SortOrder? sortOrder = null, int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null)
        {
            return this.GetArtistProductsAsync(Id(artist, "artist"), category, orderBy, sortOrder, startIndex, itemsPerPage, cancellationToken);
        }

        public Task<Response<Product>> GetProductAsync(string id, CancellationToken? cancellationToken = null)
        {
            return this.ItemAsync("products/" + Escape(id, "id") + "/", Product.FromJToken, cancellationToken);
        }

        /// <summary>
        /// The mix, or null when the service could not give it.
        /// </summary>
        public async Task<Mix> GetMixAsync(string id, CancellationToken? cancellationToken = null)
        {
            var response = await this.ItemAsync("mixes/" + Escape(id, "id") + "/", Mix.FromJToken, cancellationToken).ConfigureAwait(false);
            return response.Succeeded ? response.Result : null;
        }

        /// <summary>
        /// The address of a track's 30 second sample.
        /// </summary>
        public Uri GetTrackSampleUri(string id)
        {
            var command = new CatalogueItemCommand<object>("products/" + Escape(id, "id") + "/sample/", null);
            this.Prepare(command);
            return this._requestHandler.UriBuilder.BuildUri(command, this._settings, null);
        }

        public Task<ListResponse<Product>> GetSimilarProductsAsync(string id, int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null)
        {
            return this.ListAsync(new CatalogueListCommand<Product>("products/" + Escape(id, "id") + "/similar/", Product.FromJToken), startIndex, itemsPerPage, cancellationToken);
        }

        [Obsolete("This type-overloaded version will be removed in the next major version")]
        public Task<ListResponse<Product>> GetSimilarProductsAsync(Product product, int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null)
        {
            return this.GetSimilarProductsAsync(Id(product, "product"), startIndex, itemsPerPage, cancellationToken);
        }

        public Task<ListResponse<Product>> GetTopProductsAsync(Category category, int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null)
        {
            return this.ProductChartAsync("products/top/", null, category, startIndex, itemsPerPage, cancellationToken);
        }

        public Task<ListResponse<Product>> GetTopProductsForGenreAsync(string id, Category category, int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null)
        {
            return this.ProductChartAsync("products/top/", Require(id, "id"), category, startIndex, itemsPerPage, cancellationToken);
        }

        [Obsolete("This type-overloaded version will be removed in the next major version")]
        public Task<ListResponse<Product>> GetTopProductsForGenreAsync(Genre genre, Category category, int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null)
        {
            return this.GetTopProductsForGenreAsync(Id(genre), category, startIndex, itemsPerPage, cancellationToken);
        }

        public Task<ListResponse<Product>> GetNewReleasesAsync(Category category, int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null)
        {
            return this.ProductChartAsync("products/new/", null, category, startIndex, itemsPerPage, cancellationToken);
        }

        public Task<ListResponse<Product>> GetNewReleasesForGenreAsync(string id, Category category, int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null)
        {
            return this.ProductChartAsync("products/new/", Require(id, "id"), category, startIndex, itemsPerPage, cancellationToken);
        }

        [Obsolete("This type-overloaded version will be removed in the next major version")]
        public Task<ListResponse<Product>> GetNewReleasesForGenreAsync(Genre genre, Category category, int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null)
        {
            return this.GetNewReleasesForGenreAsync(Id(genre), category, startIndex, itemsPerPage, cancellationToken);
        }

        /// <summary>
        /// Charts take exactly one product category: album, single or track.
        /// </summary>
        private Task<ListResponse<Product>> ProductChartAsync(string path, string genreId, Category category, int startIndex, int itemsPerPage, CancellationToken? cancellationToken)
        {
            if (category != Category.Album && category != Category.Single && category != Category.Track)
            {
                throw new ArgumentOutOfRangeException("category", "Charts are of albums, singles or tracks");
            }

            var command = new CatalogueListCommand<Product>(path, Product.FromJToken);
            SearchCommand<Product>.AddCategories(command.QueryParams, category);
            if (genreId != null)
            {
                command.QueryParams.Add(new KeyValuePair<string, string>(MusicClientCommand.ParamGenre, genreId));
            }

            return this.ListAsync(command, startIndex, itemsPerPage, cancellationToken);
        }

        public Task<ListResponse<Genre>> GetGenresAsync(CancellationToken? cancellationToken = null)
        {
            var command = new CatalogueListCommand<Genre>("genres/", Genre.FromJToken) { UsePaging = false };
            return this.RunAsync(command, cancellationToken);
        }

        public Task<ListResponse<Language>> GetLanguagesAsync(CancellationToken? cancellationToken = null)
        {
            var command = new CatalogueListCommand<Language>("languages/", Language.FromJToken) { UsePaging = false };
            return this.RunAsync(command, cancellationToken);
        }

        public Task<ListResponse<MusicItem>> SearchAsync(string searchTerm = null, Category? category = null, string genreId = null, OrderBy? orderBy = null, SortOrder? sortOrder = null, int startIndex = 0, int itemsPerPage = 10, Guid? requestId = null, CancellationToken? cancellationToken = null)
        {
            var command = new SearchCommand<MusicItem>(MusicItemParser.FromJToken)
            {
                SearchTerm = searchTerm,
                Category = category,
                GenreId = genreId,
                OrderBy = orderBy,
                SortOrder = sortOrder,
                StartIndex = startIndex,
                ItemsPerPage = itemsPerPage
            };
            return this.RunAsync(command, cancellationToken, requestId);
        }

        public Task<ListResponse<MusicItem>> SearchBpmAsync(int minBpm, int maxBpm, string genreId = null, OrderBy? orderBy = null, SortOrder? sortOrder = null, int startIndex = 0, int itemsPerPage = 10, Guid? requestId = null, CancellationToken? cancellationToken = null)
        {
            var command = new SearchCommand<MusicItem>(MusicItemParser.FromJToken)
            {
                MinBpm = minBpm,
                MaxBpm = maxBpm,
                Category = Category.Track,
                GenreId = genreId,
                OrderBy = orderBy,
                SortOrder = sortOrder,
                StartIndex = startIndex,
                ItemsPerPage = itemsPerPage
            };
            return this.RunAsync(command, cancellationToken, requestId);
        }

        public Task<ListResponse<MixGroup>> GetMixGroupsAsync(int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null)
        {
            return this.GetMixGroupsAsync((string[])null, startIndex, itemsPerPage, cancellationToken);
        }

        public Task<ListResponse<MixGroup>> GetMixGroupsAsync(string exclusiveTag, int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null)
        {
            return this.GetMixGroupsAsync(exclusiveTag == null ? null : new[] { exclusiveTag }, startIndex, itemsPerPage, cancellationToken);
        }

        public Task<ListResponse<MixGroup>> GetMixGroupsAsync(string[] exclusivity, int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null)
        {
            var command = new CatalogueListCommand<MixGroup>("mixes/groups/", MixGroup.FromJToken);
            AddExclusivity(command.QueryParams, exclusivity);
            return this.ListAsync(command, startIndex, itemsPerPage, cancellationToken);
        }

        public Task<ListResponse<Mix>> GetAllMixesAsync(string exclusiveTag = null, int startIndex = 0, int itemsPerPage = 10, bool showFeaturedArtists = false, CancellationToken? cancellationToken = null)
        {
            var command = new CatalogueListCommand<Mix>("mixes/", Mix.FromJToken);
            AddExclusivity(command.QueryParams, exclusiveTag == null ? null : new[] { exclusiveTag });
            AddFeaturedArtists(command.QueryParams, showFeaturedArtists);
            return this.ListAsync(command, startIndex, itemsPerPage, cancellationToken);
        }

        public Task<ListResponse<Mix>> GetMixesAsync(string id, bool showFeaturedArtists = false, CancellationToken? cancellationToken = null)
        {
            return this.GetMixesAsync(id, (string[])null, showFeaturedArtists, cancellationToken);
        }

        public Task<ListResponse<Mix>> GetMixesAsync(string id, string exclusiveTag, bool showFeaturedArtists = false, CancellationToken? cancellationToken = null)
        {
            return this.GetMixesAsync(id, exclusiveTag == null ? null : new[] { exclusiveTag }, showFeaturedArtists, cancellationToken);
        }

        [Obsolete("This type-overloaded version will be removed in the next major version")]
        public Task<ListResponse<Mix>> GetMixesAsync(MixGroup group, CancellationToken? cancellationToken = null)
        {
            return this.GetMixesAsync(Id(group, "group"), (string[])null, false, cancellationToken);
        }

        [Obsolete("This type-overloaded version will be removed in the next major version")]
        public Task<ListResponse<Mix>> GetMixesAsync(MixGroup group, string exclusiveTag, CancellationToken? cancellationToken = null)
        {
            return this.GetMixesAsync(Id(group, "group"), exclusiveTag == null ? null : new[] { exclusiveTag }, false, cancellationToken);
        }

        public Task<ListResponse<Mix>> GetMixesAsync(MixGroup group, string[] exclusivity, bool showFeaturedArtists = false, CancellationToken? cancellationToken = null)
        {
            return this.GetMixesAsync(Id(group, "group"), exclusivity, showFeaturedArtists, cancellationToken);
        }

        /// <summary>
        /// The mixes of one group; a group holds few enough that they come in one page.
        /// </summary>
        public Task<ListResponse<Mix>> GetMixesAsync(string id, string[] exclusivity, bool showFeaturedArtists = false, CancellationToken? cancellationToken = null)
        {
            var command = new CatalogueListCommand<Mix>("mixes/groups/" + Escape(id, "id") + "/", Mix.FromJToken) { UsePaging = false };
            AddExclusivity(command.QueryParams, exclusivity);
            AddFeaturedArtists(command.QueryParams, showFeaturedArtists);
            return this.RunAsync(command, cancellationToken);
        }

        private static void AddExclusivity(List<KeyValuePair<string, string>> queryParams, string[] exclusivity)
        {
            if (exclusivity != null)
            {
                queryParams.AddRange(exclusivity.Where(e => !string.IsNullOrEmpty(e)).Select(e => new KeyValuePair<string, string>(MusicClientCommand.ParamExclusive, e)));
            }
        }

        private static void AddFeaturedArtists(List<KeyValuePair<string, string>> queryParams, bool showFeaturedArtists)
        {
            if (showFeaturedArtists)
            {
                queryParams.Add(new KeyValuePair<string, string>("view", "topftartists"));
            }
        }

        public Task<ListResponse<Private.Types.Tweet>> GetTweetsForArtistAsync(string artistId, int? maxItems = null, CancellationToken? cancellationToken = null)
        {
            var command = new CatalogueListCommand<Private.Types.Tweet>("creators/" + Escape(artistId, "artistId") + "/tweets/", Private.Types.Tweet.FromJToken) { UsePaging = false };
            if (maxItems != null)
            {
                command.QueryParams.Add(new KeyValuePair<string, string>(MusicClientCommand.ParamMaxItems, maxItems.Value.ToString(CultureInfo.InvariantCulture)));
            }

            return this.RunAsync(command, cancellationToken);
        }

        public Uri GetArtistImageUriByName(string artistName, int? width = null, int? height = null)
        {
            return this.BuildImageUri(new ArtistImageCommand { ArtistName = artistName, Width = width, Height = height });
        }

        public Uri GetArtistImageUriById(string artistId, int? width = null, int? height = null)
        {
            return this.BuildImageUri(new ArtistImageCommand { ArtistId = artistId, Width = width, Height = height });
        }

        public Task<Response<Uri>> GetArtistImageUriByIdAsync(string artistId, int? width = null, int? height = null, CancellationToken? cancellationToken = null)
        {
            return this.CheckImageAsync(new ArtistImageCommand { ArtistId = artistId, Width = width, Height = height }, cancellationToken);
        }

        public Task<Response<Uri>> GetArtistImageUriByNameAsync(string artistName, int? width = null, int? height = null, CancellationToken? cancellationToken = null)
        {
            return this.CheckImageAsync(new ArtistImageCommand { ArtistName = artistName, Width = width, Height = height }, cancellationToken);
        }

        private Uri BuildImageUri(ArtistImageCommand command)
        {
            this.Prepare(command);
            return this._requestHandler.UriBuilder.BuildUri(command, this._settings, command.BuildQueryStringParams());
        }

        private Task<Response<Uri>> CheckImageAsync(ArtistImageCommand command, CancellationToken? cancellationToken)
        {
            command.ImageUri = this.BuildImageUri(command);
            return this.RunAsync(command, cancellationToken);
        }
    }
}
