/*
 * Lazily creates one shared UserSettingsViewModel, also used for the UserSettings property of
 * SettingsViewModel, and returns it from later Get calls until Clear or Rebind changes the cache.
 * It is built without arguments under a lock, cached, then given eleven services such as
 * analytics, entitlements and the sign-in manager, each at depth plus one.
 */
using Nokia.Media.MusicClient.ViewModels.Settings;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Only DI is here")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated DI resolver, only one type")]
    [CoverageExclude]
    public static class Kernel_UserSettingsViewModel
    {
        /// <summary>
        /// Null until first use and after Clear.
        /// </summary>
        private static UserSettingsViewModel _UserSettingsViewModel;
        
        /// <param name="depth">Dependency graph depth, for internal use only.</param>
        /// <returns>The newly created or previously initialized object.</returns>
        public static UserSettingsViewModel Get(int depth = 0)
        {
            // Any call after the first returns here without locking.
            if (_UserSettingsViewModel != null)
            {
                return _UserSettingsViewModel;
            }

            UserSettingsViewModel instance;
            lock (typeof(UserSettingsViewModel))
            {
                // Catches an instance another thread built while this one waited for the lock.
                if (_UserSettingsViewModel != null)
                {
                    return _UserSettingsViewModel;
                }

                instance = new UserSettingsViewModel();
                // Cached before injection, so a re-entrant Get during the property calls returns
                // this object.
                _UserSettingsViewModel = instance;
            }
    
            instance.Analytics = Kernel_MusicClientAnalytics.Get(depth + 1);
            instance.DeviceEntitlements = Kernel_DeviceEntitlements.Get(depth + 1);
            instance.Navigation = Kernel_NavigationModel.Get(depth + 1);
            instance.ShouldShowStoreModel = Kernel_ShouldShowStoreModel.Get(depth + 1);
            instance.SignInManager = Kernel_SignInManager.Get(depth + 1);
            instance.StoreSettings = Kernel_StoreSettings.Get(depth + 1);
            instance.Subscription = Kernel_SubscriptionTemp.Get(depth + 1);
            instance.UserEntitlements = Kernel_UserEntitlements.Get(depth + 1);
            instance.NmuUserOperationFactory = Kernel_NmuUserOperationFactory.Get(depth + 1);
            instance.FeatureInjection = Kernel_FeatureInjection.Get(depth + 1);
            instance.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);
    
            // Returns the field, which a Clear or Rebind during injection may have changed.
            return _UserSettingsViewModel;
        }

        /// <summary>
        /// Clear the internal reference to ensure we release all references to the actual object
        /// </summary>
        public static void Clear()
        {
            // Only this cache is dropped; a SettingsViewModel already built keeps its reference to
            // the old object.
            _UserSettingsViewModel = null;
        }

        /// <summary>
        /// Allow injection source to change the original type registered in the container
        /// </summary>
        public static void Rebind(UserSettingsViewModel value)
        {
            // Rebound objects are returned by Get without any property injection.
            _UserSettingsViewModel = value;
        }
    }
}
