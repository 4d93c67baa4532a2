using Nokia.Media.AudioAgent.Core.Models.UserHistory;

namespace Nokia.Media.MusicClient.DependencyInjection
{
#region Protected Class Kernel_UserEventFactory

	/// <summary>
	/// Holds one shared IUserEventFactory, built entirely through its constructor.
	/// </summary>
	[CoverageExclude]
    public static class Kernel_UserEventFactory
    {
		private static IUserEventFactory _UserEventFactory;
		
		#region Protected Accessor Methods

        /// <summary>
        /// Gets the dependency injection binding instance for UserEventFactory.
        /// </summary>
        /// <param name="depth">Used internally for monitoring circular dependencies.</param>
        /// <returns>The single instance of UserEventFactory (IUserEventFactory).</returns>
        public static IUserEventFactory Get(int depth = 0)
        {
            // Fast path without the lock once the instance exists.
            if (null != _UserEventFactory)
            {
                return _UserEventFactory;
            }
            lock(typeof(IUserEventFactory))
            {
                // Checked again under the lock, so racing callers get the same factory.
                if (null != _UserEventFactory)
                {
                    return _UserEventFactory;
                }
                // All eight dependencies are resolved while the lock is held and before the field
                // is set. A dependency that needs IUserEventFactory would find no stored instance.
                // The argument order must match the constructor.
                UserEventFactory instance = new UserEventFactory(
					Kernel_GeoProvider.Get(depth + 1), 
					Kernel_UserLocationPermission.Get(depth + 1), 
					Kernel_ClientSharedSettingsProvider.Get(depth + 1), 
					Kernel_StoreSettings.Get(depth + 1), 
					Kernel_DeviceInfo.Get(depth + 1), 
					Kernel_DeviceIdentifiers.Get(depth + 1), 
					Kernel_VersionModel.Get(depth + 1), 
					Kernel_DeviceNetworkInformation.Get(depth + 1));
                _UserEventFactory = instance;
                return _UserEventFactory;
            }
        }
		
		/// <summary>
        /// Removes the single instance of IUserEventFactory from the dependency injection container.
        /// </summary>
        public static void Clear()
        {
            // The next Get builds a new factory. Existing holders keep the old one.
            _UserEventFactory = null;
        }

        /// <summary>
        /// Explicitly sets the single instance of UserEventFactory (IUserEventFactory).
        /// </summary>
        /// <param name="value">The instance which will be returned from all future IUserEventFactory injections.</param>
        public static void Rebind(IUserEventFactory value)
        {
            _UserEventFactory = value;
        }
        #endregion
    }
#endregion
}
