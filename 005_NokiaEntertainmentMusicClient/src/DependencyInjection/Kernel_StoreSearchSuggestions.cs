/*
 * Lazily creates and caches the store search suggestion source, wires it to the music client
 * binding, and serves it to the application search model and other callers.
 */
using Nokia.Entertainment.Music.Client.Models.Search;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    [CoverageExclude]
    internal static class Kernel_StoreSearchSuggestions
    {
        private static IStoreSearchSuggestions _StoreSearchSuggestions;

        internal static IStoreSearchSuggestions Get()
        {
            if (_StoreSearchSuggestions != null)
            {
                return _StoreSearchSuggestions;
            }

            // The music client is set inside the initializer before the field is assigned, so
            // callers never receive an instance without its client.
            return _StoreSearchSuggestions = new StoreSearchSuggestions
            {
                MusicClient = Kernel_MusicClient.Get(),
            };
        }

        internal static void Clear()
        {
            _StoreSearchSuggestions = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="IStoreSearchSuggestions"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="IStoreSearchSuggestions"/></param>
        internal static void Rebind(IStoreSearchSuggestions value)
        {
            _StoreSearchSuggestions = value;
        }
    }
}
