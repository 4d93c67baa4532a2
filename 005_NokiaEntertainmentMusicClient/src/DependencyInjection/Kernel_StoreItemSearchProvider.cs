using Nokia.Entertainment.Music.Client.Models.Search;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    /// <summary>
    /// Builds a store item search provider that needs the dispatcher and the music client.
    /// </summary>
    [CoverageExclude]
    internal static class Kernel_StoreItemSearchProvider
    {
        private static IStoreItemSearchProvider _StoreItemSearchProvider;

        internal static IStoreItemSearchProvider Get()
        {
            // Each call builds a new provider with the bindings current at that moment.
            return _StoreItemSearchProvider = new StoreItemSearchProvider(Kernel_Dispatcher.Get())
            {
                MusicClient = Kernel_MusicClient.Get(),
            };
        }

        internal static void Clear()
        {
            _StoreItemSearchProvider = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="IStoreItemSearchProvider"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="IStoreItemSearchProvider"/></param>
        internal static void Rebind(IStoreItemSearchProvider value)
        {
            _StoreItemSearchProvider = value;
        }
    }
}
