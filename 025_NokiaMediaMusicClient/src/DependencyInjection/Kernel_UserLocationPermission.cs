using Nokia.Utilities.Phone.Location;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Designed to hold an instance of the kernel-level singleton for
    /// <see cref="IUserLocationPermission"/>
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_UserLocationPermission
    {
        /// <summary>
        /// Holds the member that will hold the instance of IUserLocationPermission
        /// </summary>
        private static IUserLocationPermission _UserLocationPermission;

        /// <summary>
        /// Nested getter for IUserLocationPermission.
        /// </summary>
        /// <param name="depth">Depth of nesting injections</param>
        /// <returns>Returns an instance of type IUserLocationPermission</returns>
        public static IUserLocationPermission Get(int depth = 0)
        {
            // Any instance supplied through Rebind, including one not backed by GeoProvider, is
            // returned as is.
            if (_UserLocationPermission != null) return _UserLocationPermission;
            // The permission is served by a GeoProvider obtained from Concrete_GeoProvider. It is
            // fetched through this holder's own call and not through Kernel_GeoProvider, so a
            // Rebind there does not reach this field.
            GeoProvider t = Concrete_GeoProvider.Get(depth + 1);
            
            _UserLocationPermission = t;
           

            return _UserLocationPermission;
        }

        /// <summary>
        /// After clearing, the next Get asks Concrete_GeoProvider again.
        /// </summary>
        public static void Clear()
        {
            _UserLocationPermission = null;
        }
        
        /// <summary>
        /// Sets the underlying IUserLocationPermission member. This disables further automatic detection of the type.
        /// </summary>
        /// <param name="value">Value of he new type</param>
        public static void Rebind(IUserLocationPermission value)
        {
            _UserLocationPermission = value;
		}
	}
}
