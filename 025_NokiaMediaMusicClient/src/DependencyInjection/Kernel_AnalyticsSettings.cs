using Nokia.Media.MusicClient.Models.CommonFeatures.UserHistory;
using Nokia.Music.Features.UserHistory;

namespace Nokia.Media.MusicClient.DependencyInjection
{
#region Protected Class Kernel_AnalyticsSettings

	/// <summary>
	/// Holds one shared IAnalyticsSettings, backed by a UserHistoryAnalyticsSettings.
	/// </summary>
	[CoverageExclude]
    public static class Kernel_AnalyticsSettings
    {
		private static IAnalyticsSettings _AnalyticsSettings;
		
		#region Protected Accessor Methods
		
        /// <summary>
        /// Gets the dependency injection binding instance for AnalyticsSettings.
        /// </summary>
        /// <param name="depth">Used internally for monitoring circular dependencies.</param>
        /// <returns>The single instance of UserHistoryAnalyticsSettings (IAnalyticsSettings).</returns>
        public static IAnalyticsSettings Get(int depth = 0)
        {
            // Fast path without the lock once the instance exists.
            if (null != _AnalyticsSettings)
            {
                return _AnalyticsSettings;
            }
            UserHistoryAnalyticsSettings instance;
            lock(typeof(IAnalyticsSettings))
            {
                // Checked again under the lock, so only one settings object is created.
                if (null != _AnalyticsSettings)
                {
                    return _AnalyticsSettings;
                }
                // Stored before PrivacySettings is set, so a cycle back to this Get returns this
                // instance instead of recursing.
                instance = new UserHistoryAnalyticsSettings();
                _AnalyticsSettings = instance;
            }

				// Set outside the lock. Another thread may read the settings before
				// PrivacySettings is set.
				instance.PrivacySettings = Kernel_PrivacySettings.Get(depth + 1);
            return _AnalyticsSettings;
        }
		
		/// <summary>
        /// Removes the single instance of IAnalyticsSettings from the dependency injection container.
        /// </summary>
        public static void Clear()
        {
            // The next Get creates and wires a new settings object.
            _AnalyticsSettings = null;
        }

        /// <summary>
        /// Explicitly sets the single instance of AnalyticsSettings (IAnalyticsSettings).
        /// </summary>
        /// <param name="value">The instance which will be returned from all future IAnalyticsSettings injections.</param>
        public static void Rebind(IAnalyticsSettings value)
        {
            _AnalyticsSettings = value;
        }
        #endregion
    }
#endregion
}
