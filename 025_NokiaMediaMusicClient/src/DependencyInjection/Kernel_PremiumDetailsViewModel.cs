/*
 * Lazily creates one shared PremiumDetailsViewModel and returns it on later Get calls until Clear
 * or Rebind changes the cache. Its five constructor dependencies are resolved inside the lock
 * before the object exists; the ten common service properties are set only after it is cached,
 * each through its Kernel_ resolver at depth plus one.
 */
using Nokia.Media.MusicClient.ViewModels.Settings;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Only DI is here")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated DI resolver, only one type")]
    [CoverageExclude]
    public static class Kernel_PremiumDetailsViewModel
    {
        /// <summary>
        /// Null means the next Get builds a new instance.
        /// </summary>
        private static PremiumDetailsViewModel _PremiumDetailsViewModel;
        
        /// <param name="depth">Dependency graph depth, for internal use only.</param>
        /// <returns>The newly created or previously initialized object.</returns>
        public static PremiumDetailsViewModel Get(int depth = 0)
        {
            // Once cached or rebound, returned without locking.
            if (_PremiumDetailsViewModel != null)
            {
                return _PremiumDetailsViewModel;
            }

            PremiumDetailsViewModel instance;
            lock (typeof(PremiumDetailsViewModel))
            {
                // Covers a thread that built the instance while this one waited.
                if (_PremiumDetailsViewModel != null)
                {
                    return _PremiumDetailsViewModel;
                }

                // Constructor arguments come first because the object cannot exist without them;
                // Kernel_MusicClientFactory is asked again below for MusicApiFactory, and whether
                // both get the same object depends on that resolver.
                instance = new PremiumDetailsViewModel(
                    Kernel_StoreSettings.Get(depth + 1),
                    Kernel_SignInManager.Get(depth + 1),
                    Kernel_MusicClientFactory.Get(depth + 1),
                    Kernel_SubscriptionTemp.Get(depth + 1),
                    Kernel_PhoneTasks.Get(depth + 1));

                // Cached before the property calls, so a re-entrant Get during them returns this
                // object.
                _PremiumDetailsViewModel = instance;
            }
    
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
    
            // The field, not the local, is returned, so a concurrent Clear or Rebind decides the
            // result.
            return _PremiumDetailsViewModel;
        }

        /// <summary>
        /// Clear the internal reference to ensure we release all references to the actual object
        /// </summary>
        public static void Clear()
        {
            // The next Get rebuilds the object and re-resolves its dependencies.
            _PremiumDetailsViewModel = null;
        }

        /// <summary>
        /// Allow injection source to change the original type registered in the container
        /// </summary>
        public static void Rebind(PremiumDetailsViewModel value)
        {
            // Get returns the rebound object without setting its properties.
            _PremiumDetailsViewModel = value;
        }
    }
}
