/*
 * Lazily builds one search model from the store item search, store suggestion and artist
 * suggestion bindings, caches it in a static field, and serves that instance until Clear or Rebind
 * replaces it.
 */
using Nokia.Entertainment.Music.Client.Models.Search;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    [CoverageExclude]
    internal static class Kernel_ApplicationSearch
    {
        private static IApplicationSearch _ApplicationSearch;

        internal static IApplicationSearch Get()
        {
            if (_ApplicationSearch != null)
            {
                return _ApplicationSearch;
            }

            // Each dependency is looked up through its own kernel binding only when the model is
            // first built, so rebinding one of those bindings afterwards does not reach this
            // cached model.
            return _ApplicationSearch = new ApplicationSearchModel
            {
                StoreItemSearchProvider = Kernel_StoreItemSearchProvider.Get(),
                StoreSearchSuggestions = Kernel_StoreSearchSuggestions.Get(),
                ArtistSearchSuggestions = Kernel_ArtistSearchSuggestions.Get(),
            };
        }

        internal static void Clear()
        {
            _ApplicationSearch = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="IApplicationSearch"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="IApplicationSearch"/></param>
        internal static void Rebind(IApplicationSearch value)
        {
            _ApplicationSearch = value;
        }
    }
}
