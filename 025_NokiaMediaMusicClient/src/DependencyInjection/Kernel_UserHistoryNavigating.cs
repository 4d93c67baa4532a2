using Nokia.Media.MusicClient.Models.CommonFeatures.UserHistory;
using Nokia.Music.Features.UserHistory;

namespace Nokia.Media.MusicClient.DependencyInjection
{
#region Protected Class Kernel_UserHistoryNavigating

	/// <summary>
	/// Holds one shared IUserHistoryNavigating, built through its constructor.
	/// </summary>
	[CoverageExclude]
    public static class Kernel_UserHistoryNavigating
    {
		private static IUserHistoryNavigating _UserHistoryNavigating;
		
		#region Protected Accessor Methods

        /// <summary>
        /// Gets the dependency injection binding instance for UserHistoryNavigating.
        /// </summary>
        /// <param name="depth">Used internally for monitoring circular dependencies.</param>
        /// <returns>The single instance of UserHistoryNavigating (IUserHistoryNavigating).</returns>
        public static IUserHistoryNavigating Get(int depth = 0)
        {
            // Fast path without the lock once the instance exists.
            if (null != _UserHistoryNavigating)
            {
                return _UserHistoryNavigating;
            }
            lock(typeof(IUserHistoryNavigating))
            {
                // Checked again under the lock, so racing callers share one instance.
                if (null != _UserHistoryNavigating)
                {
                    return _UserHistoryNavigating;
                }
                // The feature injection is resolved under the lock, before the field is set. A
                // cycle back to this type would not find a stored instance.
                UserHistoryNavigating instance = new UserHistoryNavigating(Kernel_FeatureInjection.Get(depth + 1)
);
                _UserHistoryNavigating = instance;
                return _UserHistoryNavigating;
            }
        }
		
		/// <summary>
        /// Removes the single instance of IUserHistoryNavigating from the dependency injection container.
        /// </summary>
        public static void Clear()
        {
            // The next Get builds a new instance. Existing holders keep the old one.
            _UserHistoryNavigating = null;
        }

        /// <summary>
        /// Explicitly sets the single instance of UserHistoryNavigating (IUserHistoryNavigating).
        /// </summary>
        /// <param name="value">The instance which will be returned from all future IUserHistoryNavigating injections.</param>
        public static void Rebind(IUserHistoryNavigating value)
        {
            _UserHistoryNavigating = value;
        }
        #endregion
    }
#endregion
}
