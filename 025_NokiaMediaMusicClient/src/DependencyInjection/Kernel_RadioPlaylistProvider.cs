using Nokia.Media.AudioAgent.Core;

namespace Nokia.Media.MusicClient.DependencyInjection
{
#region Protected Class Kernel_RadioPlaylistProvider

	/// <summary>
	/// Binding for RadioPlaylistProvider. Get builds a new provider on every call.
	/// </summary>
	[CoverageExclude]
    public static class Kernel_RadioPlaylistProvider
    {
		private static RadioPlaylistProvider _RadioPlaylistProvider;
		
		#region Protected Accessor Methods
		
        /// <summary>
        /// Gets the dependency injection binding instance for RadioPlaylistProvider.
        /// </summary>
        /// <param name="depth">Used internally for monitoring circular dependencies.</param>
        /// <returns>The single instance of RadioPlaylistProvider (RadioPlaylistProvider).</returns>
        public static RadioPlaylistProvider Get(int depth = 0)
        {
			// The stored field is never read before building, so each Get gives a new instance and
			// overwrites any value set by Rebind. The repository provider and history are passed
			// to the constructor.
			RadioPlaylistProvider value = new RadioPlaylistProvider(
				Kernel_RadioDataRepositoryProvider.Get(depth + 1), 
				Kernel_History.Get(depth + 1));
			// Stored before the property injection below. depth is only passed on, one higher per
			// level, and is not checked here.
			_RadioPlaylistProvider = value;
			value.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
			value.HighQualityModel = Kernel_HighQualityModel.Get(depth + 1);
			value.ApplicationCulture = Kernel_ApplicationCulture.Get(depth + 1);
			value.BackgroundAuthorisationProvider = Kernel_BackgroundAuthorisationProvider.Get(depth + 1);
			// The Dispatcher binding is assigned to the BackgroundDispatcher property.
			value.BackgroundDispatcher = Kernel_Dispatcher.Get(depth + 1);
			value.ClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
			value.ClientSharedSettingsProvider = Kernel_ClientSharedSettingsProvider.Get(depth + 1);
			value.DeviceInfo = Kernel_DeviceInfo.Get(depth + 1);
			value.Events = Kernel_PlayerEventsManager.Get(depth + 1);
			value.GeoProvider = Kernel_GeoProvider.Get(depth + 1);
			// MusicApiFactory is filled from the MusicClientFactory binding.
			value.MusicApiFactory = Kernel_MusicClientFactory.Get(depth + 1);
			value.Serialiser = Kernel_Serialiser.Get(depth + 1);
			value.StoreSettings = Kernel_StoreSettings.Get(depth + 1);
			value.UserEventFactory = Kernel_UserEventFactory.Get(depth + 1);
			value.UserLocationPermission = Kernel_UserLocationPermission.Get(depth + 1);
			value.VersionModel = Kernel_VersionModel.Get(depth + 1);
			value.MediaCache = Kernel_MediaCache.Get(depth + 1);
			return _RadioPlaylistProvider;
		}
		
		/// <summary>
        /// Removes the single instance of RadioPlaylistProvider from the dependency injection container.
        /// </summary>
        public static void Clear()
        {
            // Get never reads this field, so clearing it does not change what Get returns.
            _RadioPlaylistProvider = null;
        }

        /// <summary>
        /// Explicitly sets the single instance of RadioPlaylistProvider (RadioPlaylistProvider).
        /// </summary>
        /// <param name="value">The instance which will be returned from all future RadioPlaylistProvider injections.</param>
        public static void Rebind(RadioPlaylistProvider value)
        {
            _RadioPlaylistProvider = value;
        }
		#endregion
	}
#endregion
}
