#pragma warning disable 108
#pragma warning disable 162
#pragma warning disable CS0108
#pragma warning disable CS0109

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A helper class for managing instance of Nokia.Media.AudioAgent.Core.Data.IFavouriteDataRepository.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_FavouriteDataRepository 
    {
        private static global::Nokia.Media.AudioAgent.Core.Data.IFavouriteDataRepository
            _FavouriteDataRepository;

        /// <summary>
        /// Gets an instance of Nokia.Media.AudioAgent.Core.Data.IFavouriteDataRepository.
        /// </summary>
        public static global::Nokia.Media.AudioAgent.Core.Data.IFavouriteDataRepository Get(int depth = 0)
        {
            // No caching: every call makes a new repository from a data-context factory supplied
            // by its helper.
            var result = new global::Nokia.Media.AudioAgent.Core.Data.FavouritesDataRepository(Kernel_RadioDataContextFactory.Get(depth + 1));
            // The field is overwritten on each call and never read by Get. A racing call can make
            // this Get return the other call's repository.
            _FavouriteDataRepository = result;
            result.ClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
            return _FavouriteDataRepository;
        }

        /// <summary>
        /// Clears the instance of Nokia.Media.AudioAgent.Core.Data.IFavouriteDataRepository.
        /// </summary>
        public static void Clear()
        {
            // It only forgets the last reference. Get ignores the field, so it keeps building new
            // ones.
            _FavouriteDataRepository = null;
        }

        /// <summary>
        /// Rebinds the specified instance of Nokia.Media.AudioAgent.Core.Data.IFavouriteDataRepository.
        /// </summary>
        /// <param name="value">An instance of Nokia.Media.AudioAgent.Core.Data.IFavouriteDataRepository.</param>
        public static void Rebind(global::Nokia.Media.AudioAgent.Core.Data.IFavouriteDataRepository value)
        {
            _FavouriteDataRepository = value;
        }
    }
}
