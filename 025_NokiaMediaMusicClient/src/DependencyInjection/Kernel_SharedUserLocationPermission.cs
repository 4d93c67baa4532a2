using Nokia.Media.MusicClient.Models.Location;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Designed to hold an instance of the kernel-level singleton for
    /// <see cref="ISharedUserLocationPermission"/>
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_SharedUserLocationPermission
    {
        /// <summary>
        /// Holds the member that will hold the instance of ISharedUserLocationPermission
        /// </summary>
        private static ISharedUserLocationPermission _SharedUserLocationPermission;

        /// <summary>
        /// Nested getter for ISharedUserLocationPermission.
        /// </summary>
        /// <param name="depth">Depth of nesting injections</param>
        /// <returns>Returns an instance of type ISharedUserLocationPermission</returns>
        public static ISharedUserLocationPermission Get(int depth = 0)
        {
            if (_SharedUserLocationPermission != null) return _SharedUserLocationPermission;
            SharedUserLocationPermission t;
            lock (typeof(ISharedUserLocationPermission))
            {
                // This second check under the lock stops a racing thread from replacing an
                // instance that was already published.
                if (_SharedUserLocationPermission != null) return _SharedUserLocationPermission;
                // Constructor dependencies are resolved inside the lock, before this instance is
                // published. A chain of dependencies that leads back here during construction
                // would re-enter this Get on the same thread, because Monitor locks are reentrant.
                t = new SharedUserLocationPermission(Kernel_UserLocationPermission.Get(depth + 1), Kernel_ClientSharedSettingsProvider.Get(depth + 1));
                
                _SharedUserLocationPermission = t;
            }
            // The dispatcher is set after publishing and outside the lock. A caller that reads the
            // field in between can receive the instance before ApplicationDispatcher is set.
            t.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);

            return _SharedUserLocationPermission;
        }

        public static void Clear()
        {
            // Clearing does not undo the dispatcher already assigned to the old instance.
            _SharedUserLocationPermission = null;
        }
        
        /// <summary>
        /// Sets the underlying ISharedUserLocationPermission member. This disables further automatic detection of the type.
        /// </summary>
        /// <param name="value">Value of he new type</param>
        public static void Rebind(ISharedUserLocationPermission value)
        {
            _SharedUserLocationPermission = value;
		}
	}
}
