using Nokia.Media.MusicClient.Models.Analytics;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Designed to hold an instance of the kernel-level singleton for
    /// <see cref="IPrivacySettings"/>
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_PrivacySettings
    {
        /// <summary>
        /// Holds the member that will hold the instance of IPrivacySettings
        /// </summary>
        private static IPrivacySettings _PrivacySettings;

        /// <summary>
        /// Nested getter for IPrivacySettings.
        /// </summary>
        /// <param name="depth">Depth of nesting injections</param>
        /// <returns>Returns an instance of type IPrivacySettings</returns>
        public static IPrivacySettings Get(int depth = 0)
        {
            if (_PrivacySettings != null) return _PrivacySettings;
            lock (typeof(IPrivacySettings))
            {
                // This check under the lock ensures a racing thread returns the instance already
                // stored instead of building another.
                if (_PrivacySettings != null) return _PrivacySettings;
                // All three dependencies are resolved inside the lock, before publishing, so
                // nothing is injected afterwards. A constructor chain that leads back here would
                // re-enter on the same thread.
                PrivacySettings t = new PrivacySettings(Kernel_AnalyticsCollector.Get(depth + 1), Kernel_ApplicationSettings.Get(depth + 1), Kernel_ClientSharedSettingsProvider.Get(depth + 1));
                
                _PrivacySettings = t;
               
            }

            return _PrivacySettings;
        }

        public static void Clear()
        {
            // After clearing, the next Get resolves the three dependencies again through their
            // holders.
            _PrivacySettings = null;
        }
        
        /// <summary>
        /// Sets the underlying IPrivacySettings member. This disables further automatic detection of the type.
        /// </summary>
        /// <param name="value">Value of he new type</param>
        public static void Rebind(IPrivacySettings value)
        {
            _PrivacySettings = value;
		}
	}
}
