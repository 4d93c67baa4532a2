using Nokia.Media.AudioAgent.Core.Models;

namespace Nokia.Media.MusicClient.DependencyInjection
{
#region Protected Class Kernel_PreviewStationProvider

	/// <summary>
	/// Binding for PreviewStationProvider. Get builds a new one on each call.
	/// </summary>
	[CoverageExclude]
    public static class Kernel_PreviewStationProvider
    {
		private static PreviewStationProvider _PreviewStationProvider;
		
		#region Protected Accessor Methods
		
        /// <summary>
        /// Gets the dependency injection binding instance for PreviewStationProvider.
        /// </summary>
        /// <param name="depth">Used internally for monitoring circular dependencies.</param>
        /// <returns>The single instance of PreviewStationProvider (PreviewStationProvider).</returns>
        public static PreviewStationProvider Get(int depth = 0)
        {
			// The stored field is overwritten each time and not read first, so Get never returns a
			// value set by Rebind.
			PreviewStationProvider value = new PreviewStationProvider();
			_PreviewStationProvider = value;
			// DataRepository is filled from the repository provider binding, not from
			// Kernel_RadioDataRepository.
			value.DataRepository = Kernel_RadioDataRepositoryProvider.Get(depth + 1);
			return _PreviewStationProvider;
		}
		
		/// <summary>
        /// Removes the single instance of PreviewStationProvider from the dependency injection container.
        /// </summary>
        public static void Clear()
        {
            // Get never reads this field, so clearing it does not change what Get returns.
            _PreviewStationProvider = null;
        }

        /// <summary>
        /// Explicitly sets the single instance of PreviewStationProvider (PreviewStationProvider).
        /// </summary>
        /// <param name="value">The instance which will be returned from all future PreviewStationProvider injections.</param>
        public static void Rebind(PreviewStationProvider value)
        {
            _PreviewStationProvider = value;
        }
		#endregion
	}
#endregion
}
