/*
 * Lazily creates one shared PremiumViewModel and returns it on later Get calls until Clear or
 * Rebind changes the cache. Four dependencies go into the constructor inside the lock; after
 * caching, fourteen more, among them application state, lyrics and the panorama model, are set as
 * properties, each fetched at depth plus one.
 */
using Nokia.Media.MusicClient.ViewModels.Premium;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Only DI is here")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated DI resolver, only one type")]
    [CoverageExclude]
    public static class Kernel_PremiumViewModel
    {
        /// <summary>
        /// Shared instance; null forces the next Get to rebuild.
        /// </summary>
        private static PremiumViewModel _PremiumViewModel;
        
        /// <param name="depth">Dependency graph depth, for internal use only.</param>
        /// <returns>The newly created or previously initialized object.</returns>
        public static PremiumViewModel Get(int depth = 0)
        {
            // Lock-free return for every call after creation or Rebind.
            if (_PremiumViewModel != null)
            {
                return _PremiumViewModel;
            }

            PremiumViewModel instance;
            lock (typeof(PremiumViewModel))
            {
                // Second check inside the lock catches a build finished by another thread.
                if (_PremiumViewModel != null)
                {
                    return _PremiumViewModel;
                }

                // Kernel_MessageBox.Get is called here and again for the MessageBox property;
                // whether both are one object depends on that resolver.
                instance = new PremiumViewModel(
                    Kernel_SubscriptionTemp.Get(depth + 1),
                    Kernel_StoreSettings.Get(depth + 1),
                    Kernel_SignInManager.Get(depth + 1),
                    Kernel_MessageBox.Get(depth + 1));

                // Cached before the property calls so a dependency that re-enters this Get gets
                // this object instead of a new one.
                _PremiumViewModel = instance;
            }
    
            instance.ApplicationState = Kernel_ApplicationState.Get(depth + 1);
            instance.Lyrics = Kernel_LyricsControlVm.Get(depth + 1);
            instance.PanoramaModel = Kernel_PanoramaModel.Get(depth + 1);
            instance.PhoneTasks = Kernel_PhoneTasks.Get(depth + 1);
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
    
            // Returns whatever the field holds now, which a Clear or Rebind during injection may
            // have changed.
            return _PremiumViewModel;
        }

        /// <summary>
        /// Clear the internal reference to ensure we release all references to the actual object
        /// </summary>
        public static void Clear()
        {
            // Forgets the instance so the next Get builds and injects a new one.
            _PremiumViewModel = null;
        }

        /// <summary>
        /// Allow injection source to change the original type registered in the container
        /// </summary>
        public static void Rebind(PremiumViewModel value)
        {
            // The rebound object is returned as-is; none of the properties above are set on it.
            _PremiumViewModel = value;
        }
    }
}
