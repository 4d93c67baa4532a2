/*
 * Lazily creates one shared FavouritesSettingsViewModel and returns it from every later Get until
 * Clear or Rebind changes the cached reference. The object is made with its parameterless
 * constructor inside a lock, cached, and then given thirteen services, among them the live tile
 * manager, push notifications and user preferences, each fetched from its Kernel_ resolver at
 * depth plus one.
 */
using Nokia.Media.MusicClient.ViewModels.Settings;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Only DI is here")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated DI resolver, only one type")]
    [CoverageExclude]
    public static class Kernel_FavouritesSettingsViewModel
    {
        /// <summary>
        /// Null until the first Get, after Clear, or after Rebind(null).
        /// </summary>
        private static FavouritesSettingsViewModel _FavouritesSettingsViewModel;
        
        /// <param name="depth">Dependency graph depth, for internal use only.</param>
        /// <returns>The newly created or previously initialized object.</returns>
        public static FavouritesSettingsViewModel Get(int depth = 0)
        {
            // Already built or rebound: return without locking or re-injecting.
            if (_FavouritesSettingsViewModel != null)
            {
                return _FavouritesSettingsViewModel;
            }

            FavouritesSettingsViewModel instance;
            lock (typeof(FavouritesSettingsViewModel))
            {
                // Another thread may have finished creation while this one waited for the lock.
                if (_FavouritesSettingsViewModel != null)
                {
                    return _FavouritesSettingsViewModel;
                }

                instance = new FavouritesSettingsViewModel();
                // Stored before injection so any re-entrant Get for this type during the calls
                // below gets this same object.
                _FavouritesSettingsViewModel = instance;
            }
    
            instance.LiveTileManager = Kernel_LiveTileManager.Get(depth + 1);
            instance.PushNotifications = Kernel_PushNotifications.Get(depth + 1);
            instance.UserPreferences = Kernel_UserPreferences.Get(depth + 1);
            instance.ApplicationCulture = Kernel_ApplicationCulture.Get(depth + 1);
            instance.ApplicationScopeProgressIndicator = Kernel_ApplicationScopeProgressIndicator.Get(depth + 1);
            instance.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
            instance.ExceptionLog = Kernel_ExceptionLog.Get(depth + 1);
            instance.MessageBox = Kernel_MessageBox.Get(depth + 1);
            instance.MusicApiFactory = Kernel_MusicClientFactory.Get(depth + 1);
            instance.Navigation = Kernel_NavigationModel.Get(depth + 1);
            instance.ResponseErrorHandler = Kernel_ResponseErrorHandler.Get(depth + 1);
            instance.ErrorAlerter = Kernel_ErrorAlerter.Get(depth + 1);
            instance.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);
    
            // Yields the cached field, which a Clear or Rebind during injection may have changed.
            return _FavouritesSettingsViewModel;
        }

        /// <summary>
        /// Clear the internal reference to ensure we release all references to the actual object
        /// </summary>
        public static void Clear()
        {
            // Drops only the container's reference; the next Get starts from a new object.
            _FavouritesSettingsViewModel = null;
        }

        /// <summary>
        /// Allow injection source to change the original type registered in the container
        /// </summary>
        public static void Rebind(FavouritesSettingsViewModel value)
        {
            // Replaces the cached object; Get returns it without setting any of the properties
            // above.
            _FavouritesSettingsViewModel = value;
        }
    }
}
