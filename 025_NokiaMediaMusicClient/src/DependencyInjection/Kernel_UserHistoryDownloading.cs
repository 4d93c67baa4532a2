using Nokia.Media.MusicClient.Models.CommonFeatures.UserHistory;
using Nokia.Music.Features.UserHistory;

namespace Nokia.Media.MusicClient.DependencyInjection
{
#region Protected Class Kernel_UserHistoryDownloading

	/// <summary>
	/// Holds one shared IUserHistoryDownloading, built through its constructor.
	/// </summary>
	[CoverageExclude]
    public static class Kernel_UserHistoryDownloading
    {
		private static IUserHistoryDownloading _UserHistoryDownloading;
		
		#region Protected Accessor Methods

        /// <summary>
        /// Gets the dependency injection binding instance for UserHistoryDownloading.
        /// </summary>
        /// <param name="depth">Used internally for monitoring circular dependencies.</param>
        /// <returns>The single instance of UserHistoryDownloading (IUserHistoryDownloading).</returns>
        public static IUserHistoryDownloading Get(int depth = 0)
        {
            // Fast path without the lock once the instance exists.
            if (null != _UserHistoryDownloading)
            {
                return _UserHistoryDownloading;
            }
            lock(typeof(IUserHistoryDownloading))
            {
                // Checked again under the lock, so only one instance is ever stored per Clear.
                if (null != _UserHistoryDownloading)
                {
                    return _UserHistoryDownloading;
                }
                // The feature injection is resolved under the lock, before publication. A
                // dependency that asks for this type again would not find a stored instance.
                UserHistoryDownloading instance = new UserHistoryDownloading(Kernel_FeatureInjection.Get(depth + 1)
);
                _UserHistoryDownloading = instance;
                return _UserHistoryDownloading;
            }
        }
		
		/// <summary>
        /// Removes the single instance of IUserHistoryDownloading from the dependency injection container.
        /// </summary>
        public static void Clear()
        {
            // The next Get builds a new instance. Existing holders keep the old one.
            _UserHistoryDownloading = null;
        }

        /// <summary>
        /// Explicitly sets the single instance of UserHistoryDownloading (IUserHistoryDownloading).
        /// </summary>
        /// <param name="value">The instance which will be returned from all future IUserHistoryDownloading injections.</param>
        public static void Rebind(IUserHistoryDownloading value)
        {
            _UserHistoryDownloading = value;
        }
        #endregion
    }
#endregion
}
