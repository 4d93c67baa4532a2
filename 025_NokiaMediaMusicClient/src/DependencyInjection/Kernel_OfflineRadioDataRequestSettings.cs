using Nokia.Media.MusicClient.Models.Radio.Data;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Designed to hold an instance of the kernel-level singleton for
    /// <see cref="IOfflineRadioDataRequestSettings"/>
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_OfflineRadioDataRequestSettings
    {
        /// <summary>
        /// Holds the member that will hold the instance of IOfflineRadioDataRequestSettings
        /// </summary>
        private static IOfflineRadioDataRequestSettings _OfflineRadioDataRequestSettings;

        /// <summary>
        /// Nested getter for IOfflineRadioDataRequestSettings.
        /// </summary>
        /// <param name="depth">Depth of nesting injections</param>
        /// <returns>Returns an instance of type IOfflineRadioDataRequestSettings</returns>
        public static IOfflineRadioDataRequestSettings Get(int depth = 0)
        {
            if (_OfflineRadioDataRequestSettings != null) return _OfflineRadioDataRequestSettings;
            lock (typeof(IOfflineRadioDataRequestSettings))
            {
                // This check under the lock keeps a single settings instance when first calls
                // happen at the same time.
                if (_OfflineRadioDataRequestSettings != null) return _OfflineRadioDataRequestSettings;
                // The settings take no dependencies, so construction completes entirely inside the
                // lock.
                OfflineRadioDataRequestSettings t = new OfflineRadioDataRequestSettings();
                
                _OfflineRadioDataRequestSettings = t;
               
            }

            return _OfflineRadioDataRequestSettings;
        }

        public static void Clear()
        {
            // After clearing, the next Get creates a new settings object. Objects that already
            // hold the previous one keep it.
            _OfflineRadioDataRequestSettings = null;
        }
        
        /// <summary>
        /// Sets the underlying IOfflineRadioDataRequestSettings member. This disables further automatic detection of the type.
        /// </summary>
        /// <param name="value">Value of he new type</param>
        public static void Rebind(IOfflineRadioDataRequestSettings value)
        {
            // Passing null through Rebind means the next Get creates a new default instance.
            _OfflineRadioDataRequestSettings = value;
		}
	}
}
