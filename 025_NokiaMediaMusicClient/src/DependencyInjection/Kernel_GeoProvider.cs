using Nokia.Utilities.Phone.Location;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Designed to hold an instance of the kernel-level singleton for
    /// <see cref="IGeoProvider"/>
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_GeoProvider
    {
        /// <summary>
        /// Holds the member that will hold the instance of IGeoProvider
        /// </summary>
        private static IGeoProvider _GeoProvider;

        /// <summary>
        /// Nested getter for IGeoProvider.
        /// </summary>
        /// <param name="depth">Depth of nesting injections</param>
        /// <returns>Returns an instance of type IGeoProvider</returns>
        public static IGeoProvider Get(int depth = 0)
        {
            // Once set, the cached instance is returned as is, whether it was built here or
            // supplied through Rebind.
            if (_GeoProvider != null) return _GeoProvider;
            // The instance comes from Concrete_GeoProvider, and depth grows by one for each nested
            // resolution. Depth is passed down only and is never checked here.
            GeoProvider t = Concrete_GeoProvider.Get(depth + 1);
            
            _GeoProvider = t;
           

            return _GeoProvider;
        }

        /// <summary>
        /// Clearing makes the next Get build a fresh instance. Objects that already hold the old
        /// one keep it.
        /// </summary>
        public static void Clear()
        {
            _GeoProvider = null;
        }
        
        /// <summary>
        /// Sets the underlying IGeoProvider member. This disables further automatic detection of the type.
        /// </summary>
        /// <param name="value">Value of he new type</param>
        public static void Rebind(IGeoProvider value)
        {
            _GeoProvider = value;
		}
	}
}
