using Nokia.Utilities.Phone.Core.Location;
using Nokia.Utilities.Phone.Location;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Designed to hold an instance of the kernel-level singleton for
    /// <see cref="IGeoProviderSettings"/>
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_GeoProviderSettings
    {
        /// <summary>
        /// Holds the member that will hold the instance of IGeoProviderSettings
        /// </summary>
        private static IGeoProviderSettings _GeoProviderSettings;

        /// <summary>
        /// Nested getter for IGeoProviderSettings.
        /// </summary>
        /// <param name="depth">Depth of nesting injections</param>
        /// <returns>Returns an instance of type IGeoProviderSettings</returns>
        public static IGeoProviderSettings Get(int depth = 0)
        {
            // A fast path without the lock, for the common case after the first build.
            if (_GeoProviderSettings != null) return _GeoProviderSettings;
            // The check is repeated under the lock, so two threads racing on first use store a
            // single instance. The lock is taken on the interface type object.
            lock (typeof(IGeoProviderSettings))
            {
                if (_GeoProviderSettings != null) return _GeoProviderSettings;
                // It has no dependencies, so nothing needs to be filled in after the lock.
                DefaultGeoProviderSettings t = new DefaultGeoProviderSettings();
                
                _GeoProviderSettings = t;
               
            }

            return _GeoProviderSettings;
        }

        /// <summary>
        /// Passing null to Rebind has the same effect as clearing.
        /// </summary>
        public static void Clear()
        {
            _GeoProviderSettings = null;
        }
        
        /// <summary>
        /// Sets the underlying IGeoProviderSettings member. This disables further automatic detection of the type.
        /// </summary>
        /// <param name="value">Value of he new type</param>
        public static void Rebind(IGeoProviderSettings value)
        {
            _GeoProviderSettings = value;
		}
	}
}
