using Nokia.Media.MusicClient.Models.Gigs;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Designed to hold an instance of the kernel-level singleton for
    /// <see cref="IGigTileModel"/>
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_GigTileModel
    {
        /// <summary>
        /// Holds the member that will hold the instance of IGigTileModel
        /// </summary>
        private static IGigTileModel _GigTileModel;

        /// <summary>
        /// Nested getter for IGigTileModel.
        /// </summary>
        /// <param name="depth">Depth of nesting injections</param>
        /// <returns>Returns an instance of type IGigTileModel</returns>
        public static IGigTileModel Get(int depth = 0)
        {
            if (_GigTileModel != null) return _GigTileModel;
            GigTileModel t;
            lock (typeof(IGigTileModel))
            {
                // The check under the lock guarantees that at most one GigTileModel is stored,
                // even when first calls race.
                if (_GigTileModel != null) return _GigTileModel;
                t = new GigTileModel();
                
                _GigTileModel = t;
            }
            // The wiring happens after publishing. This lets any of these services ask for this
            // model without endless recursion, at the cost of briefly exposing unset properties.
            t.ClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
            t.LiveTileManager = Kernel_LiveTileManager.Get(depth + 1);
            t.Serialiser = Kernel_Serialiser.Get(depth + 1);
            t.TileRendererFactory = Kernel_TileRendererFactory.Get(depth + 1);
            t.MusicClientAnalytics = Kernel_MusicClientAnalytics.Get(depth + 1);

            return _GigTileModel;
        }

        public static void Clear()
        {
            // After clearing, the next Get creates a fresh model and injects all five dependencies
            // again.
            _GigTileModel = null;
        }
        
        /// <summary>
        /// Sets the underlying IGigTileModel member. This disables further automatic detection of the type.
        /// </summary>
        /// <param name="value">Value of he new type</param>
        public static void Rebind(IGigTileModel value)
        {
            _GigTileModel = value;
		}
	}
}
