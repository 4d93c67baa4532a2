using Nokia.Media.AudioAgent.Core;

namespace Nokia.Media.MusicClient.DependencyInjection
{
#region Protected Class Kernel_NoTrackPlaylistProvider

	/// <summary>
	/// Binding for NoTrackPlaylistProvider, which has no dependencies.
	/// </summary>
	[CoverageExclude]
    public static class Kernel_NoTrackPlaylistProvider
    {
		private static NoTrackPlaylistProvider _NoTrackPlaylistProvider;
		
		#region Protected Accessor Methods
		
        /// <summary>
        /// Gets the dependency injection binding instance for NoTrackPlaylistProvider.
        /// </summary>
        /// <param name="depth">Used internally for monitoring circular dependencies.</param>
        /// <returns>The single instance of NoTrackPlaylistProvider (NoTrackPlaylistProvider).</returns>
        public static NoTrackPlaylistProvider Get(int depth = 0)
        {
			// Every call builds a new provider and overwrites the stored field. Get never returns
			// a value set by Rebind.
			NoTrackPlaylistProvider value = new NoTrackPlaylistProvider();
			_NoTrackPlaylistProvider = value;
			return _NoTrackPlaylistProvider;
		}
		
		/// <summary>
        /// Removes the single instance of NoTrackPlaylistProvider from the dependency injection container.
        /// </summary>
        public static void Clear()
        {
            // Get never reads this field, so Clear does not change what Get returns.
            _NoTrackPlaylistProvider = null;
        }

        /// <summary>
        /// Explicitly sets the single instance of NoTrackPlaylistProvider (NoTrackPlaylistProvider).
        /// </summary>
        /// <param name="value">The instance which will be returned from all future NoTrackPlaylistProvider injections.</param>
        public static void Rebind(NoTrackPlaylistProvider value)
        {
            _NoTrackPlaylistProvider = value;
        }
		#endregion
	}
#endregion
}
