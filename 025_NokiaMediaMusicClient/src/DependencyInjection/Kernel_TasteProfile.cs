using Nokia.Media.MusicClient.Models.Taste;

namespace Nokia.Media.MusicClient.DependencyInjection
{
#region Protected Class Kernel_TasteProfile

	/// <summary>
	/// Holds one shared ITasteProfile, built on first request.
	/// </summary>
	[CoverageExclude]
    public static class Kernel_TasteProfile
    {
		private static ITasteProfile _TasteProfile;
		
		#region Protected Accessor Methods

        /// <summary>
        /// Gets the dependency injection binding instance for TasteProfile.
        /// </summary>
        /// <param name="depth">Used internally for monitoring circular dependencies.</param>
        /// <returns>The single instance of TasteProfile (ITasteProfile).</returns>
        public static ITasteProfile Get(int depth = 0)
        {
            if (null != _TasteProfile)
            {
                return _TasteProfile;
            }
            // The instance is declared outside the lock so its properties can be filled after the
            // lock is released.
            TasteProfile instance;
            lock(typeof(ITasteProfile))
            {
                if (null != _TasteProfile)
                {
                    return _TasteProfile;
                }
                // The instance is published before its properties are set. A dependency that asks
                // for ITasteProfile while being built gets this instance rather than recursing.
                instance = new TasteProfile();
                _TasteProfile = instance;
            }

				// Runs outside the lock, so another thread may get the instance before these
				// properties are set. Only the thread that built it reaches this point.
				instance.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
				instance.FavouriteRepository = Kernel_FavouriteDataRepository.Get(depth + 1);
				instance.FeatureInjection = Kernel_FeatureInjection.Get(depth + 1);
				instance.MusicClientFactory = Kernel_MusicClientFactory.Get(depth + 1);
				instance.SignInManager = Kernel_SignInManager.Get(depth + 1);
				instance.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);
            return _TasteProfile;
        }
		
		/// <summary>
        /// Removes the single instance of ITasteProfile from the dependency injection container.
        /// </summary>
        public static void Clear()
        {
            // The next Get builds and wires a new instance.
            _TasteProfile = null;
        }

        /// <summary>
        /// Explicitly sets the single instance of TasteProfile (ITasteProfile).
        /// </summary>
        /// <param name="value">The instance which will be returned from all future ITasteProfile injections.</param>
        public static void Rebind(ITasteProfile value)
        {
            _TasteProfile = value;
        }
        #endregion
    }
#endregion
}
