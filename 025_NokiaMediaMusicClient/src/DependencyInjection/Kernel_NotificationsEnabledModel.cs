using Nokia.Media.MusicClient.ViewModels.Notifications;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Designed to hold an instance of the kernel-level singleton for
    /// <see cref="INotificationsEnabledModel"/>
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_NotificationsEnabledModel
    {
        /// <summary>
        /// Holds the member that will hold the instance of INotificationsEnabledModel
        /// </summary>
        private static INotificationsEnabledModel _NotificationsEnabledModel;

        /// <summary>
        /// Nested getter for INotificationsEnabledModel.
        /// </summary>
        /// <param name="depth">Depth of nesting injections</param>
        /// <returns>Returns an instance of type INotificationsEnabledModel</returns>
        public static INotificationsEnabledModel Get(int depth = 0)
        {
            if (_NotificationsEnabledModel != null) return _NotificationsEnabledModel;
            NotificationsEnabledModel t;
            lock (typeof(INotificationsEnabledModel))
            {
                // This check under the lock gives a single stored instance when two threads ask
                // for it first at the same moment.
                if (_NotificationsEnabledModel != null) return _NotificationsEnabledModel;
                t = new NotificationsEnabledModel();
                
                _NotificationsEnabledModel = t;
            }
            // The dependencies are injected outside the lock, once the instance is already
            // reachable. A nested resolution that cycles back here therefore gets this object
            // instead of recursing.
            t.StoreSettings = Kernel_StoreSettings.Get(depth + 1);
            t.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);

            return _NotificationsEnabledModel;
        }

        public static void Clear()
        {
            // Clearing only drops this reference. The next Get builds the model and wires it
            // again.
            _NotificationsEnabledModel = null;
        }
        
        /// <summary>
        /// Sets the underlying INotificationsEnabledModel member. This disables further automatic detection of the type.
        /// </summary>
        /// <param name="value">Value of he new type</param>
        public static void Rebind(INotificationsEnabledModel value)
        {
            _NotificationsEnabledModel = value;
		}
	}
}
