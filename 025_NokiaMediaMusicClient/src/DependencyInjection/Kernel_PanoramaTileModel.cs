using Nokia.Media.MusicClient.Models.Panorama;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Designed to hold an instance of the kernel-level singleton for
    /// <see cref="IPanoramaTileModel"/>
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_PanoramaTileModel
    {
        /// <summary>
        /// Holds the member that will hold the instance of IPanoramaTileModel
        /// </summary>
        private static IPanoramaTileModel _PanoramaTileModel;

        /// <summary>
        /// Nested getter for IPanoramaTileModel.
        /// </summary>
        /// <param name="depth">Depth of nesting injections</param>
        /// <returns>Returns an instance of type IPanoramaTileModel</returns>
        public static IPanoramaTileModel Get(int depth = 0)
        {
            if (_PanoramaTileModel != null) return _PanoramaTileModel;
            PanoramaTileModel t;
            lock (typeof(IPanoramaTileModel))
            {
                // The instance is published before its properties are set. A nested Get that
                // reaches back to this holder therefore gets this object instead of recursing.
                if (_PanoramaTileModel != null) return _PanoramaTileModel;
                t = new PanoramaTileModel();
                
                _PanoramaTileModel = t;
            }
            // These three properties are filled after the lock. Until this line runs, another
            // caller may see them unset.
            t.LiveTileManager = Kernel_LiveTileManager.Get(depth + 1);
            t.TileRendererFactory = Kernel_TileRendererFactory.Get(depth + 1);
            t.MusicClientAnalytics = Kernel_MusicClientAnalytics.Get(depth + 1);

            return _PanoramaTileModel;
        }

        public static void Clear()
        {
            // Only this holder forgets its instance. The tile manager and the other services stay
            // cached in their own holders.
            _PanoramaTileModel = null;
        }
        
        /// <summary>
        /// Sets the underlying IPanoramaTileModel member. This disables further automatic detection of the type.
        /// </summary>
        /// <param name="value">Value of he new type</param>
        public static void Rebind(IPanoramaTileModel value)
        {
            _PanoramaTileModel = value;
		}
	}
}
