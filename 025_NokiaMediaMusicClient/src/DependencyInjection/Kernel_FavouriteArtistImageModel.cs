using Nokia.Media.MusicClient.Models.Favourites;

namespace Nokia.Media.MusicClient.DependencyInjection
{
#region Protected Class Kernel_FavouriteArtistImageModel

	/// <summary>
	/// Holds one shared IFavouriteArtistImageModel. It mixes constructor and property injection.
	/// </summary>
	[CoverageExclude]
    public static class Kernel_FavouriteArtistImageModel
    {
		private static IFavouriteArtistImageModel _FavouriteArtistImageModel;
		
		#region Protected Accessor Methods

        /// <summary>
        /// Gets the dependency injection binding instance for FavouriteArtistImageModel.
        /// </summary>
        /// <param name="depth">Used internally for monitoring circular dependencies.</param>
        /// <returns>The single instance of FavouriteArtistImageModel (IFavouriteArtistImageModel).</returns>
        public static IFavouriteArtistImageModel Get(int depth = 0)
        {
            if (null != _FavouriteArtistImageModel)
            {
                return _FavouriteArtistImageModel;
            }
            // Declared outside the lock so the properties below can be set after it is released.
            FavouriteArtistImageModel instance;
            lock(typeof(IFavouriteArtistImageModel))
            {
                if (null != _FavouriteArtistImageModel)
                {
                    return _FavouriteArtistImageModel;
                }
                // The feature injection is resolved under the lock, before publication. A cycle
                // through it would not see a stored instance.
                instance = new FavouriteArtistImageModel(Kernel_FeatureInjection.Get(depth + 1)
);
                // Published before the properties are set, so cycles through the dependencies
                // below get this instance back.
                _FavouriteArtistImageModel = instance;
            }

				// Runs outside the lock. Other threads may get the model before these properties
				// are set.
				instance.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
				instance.MediaCache = Kernel_MediaCache.Get(depth + 1);
				instance.MusicClientFactory = Kernel_MusicClientFactory.Get(depth + 1);
				instance.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);
            return _FavouriteArtistImageModel;
        }
		
		/// <summary>
        /// Removes the single instance of IFavouriteArtistImageModel from the dependency injection container.
        /// </summary>
        public static void Clear()
        {
            _FavouriteArtistImageModel = null;
        }

        /// <summary>
        /// Explicitly sets the single instance of FavouriteArtistImageModel (IFavouriteArtistImageModel).
        /// </summary>
        /// <param name="value">The instance which will be returned from all future IFavouriteArtistImageModel injections.</param>
        public static void Rebind(IFavouriteArtistImageModel value)
        {
            _FavouriteArtistImageModel = value;
        }
        #endregion
    }
#endregion
}
