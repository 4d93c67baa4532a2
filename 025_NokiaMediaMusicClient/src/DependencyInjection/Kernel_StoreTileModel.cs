using Nokia.Media.MusicClient.Models.Store;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Designed to hold an instance of the kernel-level singleton for
    /// <see cref="IStoreTileModel"/>
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_StoreTileModel
    {
        /// <summary>
        /// Holds the member that will hold the instance of IStoreTileModel
        /// </summary>
        private static IStoreTileModel _StoreTileModel;

        /// <summary>
        /// Nested getter for IStoreTileModel.
        /// </summary>
        /// <param name="depth">Depth of nesting injections</param>
        /// <returns>Returns an instance of type IStoreTileModel</returns>
        public static IStoreTileModel Get(int depth = 0)
        {
            if (_StoreTileModel != null) return _StoreTileModel;
            StoreTileModel t;
            lock (typeof(IStoreTileModel))
            {
                // This check is repeated under the lock so that a racing first call does not store
                // a second instance.
                if (_StoreTileModel != null) return _StoreTileModel;
                t = new StoreTileModel();
                
                _StoreTileModel = t;
            }
            // Properties are set outside the lock and after publishing. A dependency that resolves
            // back to this holder gets the same instance, which may not be fully filled yet.
            t.LiveTileManager = Kernel_LiveTileManager.Get(depth + 1);
            t.TileRendererFactory = Kernel_TileRendererFactory.Get(depth + 1);
            t.MusicClientAnalytics = Kernel_MusicClientAnalytics.Get(depth + 1);

            return _StoreTileModel;
        }

        public static void Clear()
        {
            // Clearing affects only this cache. Objects that already hold the model keep the old
            // one.
            _StoreTileModel = null;
        }
        
        /// <summary>
        /// Sets the underlying IStoreTileModel member. This disables further automatic detection of the type.
        /// </summary>
        /// <param name="value">Value of he new type</param>
        public static void Rebind(IStoreTileModel value)
        {
            _StoreTileModel = value;
		}
	}
}
