using Nokia.Media.AudioAgent.Core.Models;

namespace Nokia.Media.MusicClient.DependencyInjection
{
#region Protected Class Kernel_GarvaToStationProvider

	/// <summary>
	/// Binding for GarvaToStationProvider. Get builds a new one on each call.
	/// </summary>
	[CoverageExclude]
    public static class Kernel_GarvaToStationProvider
    {
		private static GarvaToStationProvider _GarvaToStationProvider;
		
		#region Protected Accessor Methods
		
        /// <summary>
        /// Gets the dependency injection binding instance for GarvaToStationProvider.
        /// </summary>
        /// <param name="depth">Used internally for monitoring circular dependencies.</param>
        /// <returns>The single instance of GarvaToStationProvider (GarvaToStationProvider).</returns>
        public static GarvaToStationProvider Get(int depth = 0)
        {
			// Each Get overwrites the stored field without reading it first, so a value set by
			// Rebind does not survive the next Get.
			GarvaToStationProvider value = new GarvaToStationProvider();
			// Stored before its properties are set. depth is only passed on, one higher per level,
			// and is not checked here.
			_GarvaToStationProvider = value;
			value.ApplicationCulture = Kernel_ApplicationCulture.Get(depth + 1);
			value.ClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
			value.ImageCachePipeline = Kernel_ImageCachePipeline.Get(depth + 1);
			// RepositoryProvider comes from the repository provider binding.
			value.RepositoryProvider = Kernel_RadioDataRepositoryProvider.Get(depth + 1);
			value.MusicClientFactory = Kernel_MusicClientFactory.Get(depth + 1);
			return _GarvaToStationProvider;
		}
		
		/// <summary>
        /// Removes the single instance of GarvaToStationProvider from the dependency injection container.
        /// </summary>
        public static void Clear()
        {
            // Get never reads this field.
            _GarvaToStationProvider = null;
        }

        /// <summary>
        /// Explicitly sets the single instance of GarvaToStationProvider (GarvaToStationProvider).
        /// </summary>
        /// <param name="value">The instance which will be returned from all future GarvaToStationProvider injections.</param>
        public static void Rebind(GarvaToStationProvider value)
        {
            _GarvaToStationProvider = value;
        }
		#endregion
	}
#endregion
}
