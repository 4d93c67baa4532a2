/*
 * Lazily creates one shared FavouriteStorageProvider, exposed as the favourites storage interface,
 * and then gives it a favourites data repository. The provider is built and stored under a lock
 * with a second null check. The repository is assigned after the lock is released.
 */
#pragma warning disable 108
#pragma warning disable 162
#pragma warning disable CS0108
#pragma warning disable CS0109

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A helper class for managing instance of Nokia.Music.Features.Favourites.IFavouriteStorageProvider.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_FavouriteStorageProvider 
    {
        private static global::Nokia.Music.Features.Favourites.IFavouriteStorageProvider
            _FavouriteStorageProvider;

        /// <summary>
        /// Gets an instance of Nokia.Music.Features.Favourites.IFavouriteStorageProvider.
        /// </summary>
        public static global::Nokia.Music.Features.Favourites.IFavouriteStorageProvider Get(int depth = 0)
        {
            if (_FavouriteStorageProvider != null)
            {
                return _FavouriteStorageProvider;
            }

            // Uses the concrete type so the FavouriteDataRepository property can be set below. The
            // field itself is typed by the interface.
            global::Nokia.Media.AudioAgent.Core.Data.FavouriteStorageProvider result;
            lock (typeof(global::Nokia.Music.Features.Favourites.IFavouriteStorageProvider))
            {
                if (_FavouriteStorageProvider != null)
                {
                    return _FavouriteStorageProvider;
                }

                result = new global::Nokia.Media.AudioAgent.Core.Data.FavouriteStorageProvider();
                _FavouriteStorageProvider = result;
            }

            // Kernel_FavouriteDataRepository.Get builds a new repository on each call, so the
            // provider keeps the one made during its own first build. Because the field is already
            // set, a path that returns here during this call reuses this provider.
            result.FavouriteDataRepository = Kernel_FavouriteDataRepository.Get(depth + 1);
            return _FavouriteStorageProvider;
        }

        /// <summary>
        /// Clears the instance of Nokia.Music.Features.Favourites.IFavouriteStorageProvider.
        /// </summary>
        public static void Clear()
        {
            // The next Get builds a new provider, and with it a new repository.
            _FavouriteStorageProvider = null;
        }

        /// <summary>
        /// Rebinds the specified instance of Nokia.Music.Features.Favourites.IFavouriteStorageProvider.
        /// </summary>
        /// <param name="value">An instance of Nokia.Music.Features.Favourites.IFavouriteStorageProvider.</param>
        public static void Rebind(global::Nokia.Music.Features.Favourites.IFavouriteStorageProvider value)
        {
            _FavouriteStorageProvider = value;
        }
    }
}
