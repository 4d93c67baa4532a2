/*
 * Lazily creates one shared AudioSettingsViewModel and returns it from every later Get until Clear
 * drops it or Rebind replaces it. Get builds it under a lock with the user entitlements as
 * constructor argument, caches it, then sets its thirteen service properties from other Kernel_
 * resolvers, passing each depth plus one.
 */
using Nokia.Media.MusicClient.ViewModels.Settings;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Only DI is here")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated DI resolver, only one type")]
    [CoverageExclude]
    public static class Kernel_AudioSettingsViewModel
    {
        /// <summary>
        /// Cached instance; null means the next Get builds and injects a new one.
        /// </summary>
        private static AudioSettingsViewModel _AudioSettingsViewModel;
        
        /// <param name="depth">Dependency graph depth, for internal use only.</param>
        /// <returns>The newly created or previously initialized object.</returns>
        public static AudioSettingsViewModel Get(int depth = 0)
        {
            // Fast path without locking once an instance is cached or rebound.
            if (_AudioSettingsViewModel != null)
            {
                return _AudioSettingsViewModel;
            }

            AudioSettingsViewModel instance;
            // Serialises first-time creation; the second null check catches an instance another
            // thread built while this one waited.
            lock (typeof(AudioSettingsViewModel))
            {
                if (_AudioSettingsViewModel != null)
                {
                    return _AudioSettingsViewModel;
                }

                instance = new AudioSettingsViewModel(
                    Kernel_UserEntitlements.Get(depth + 1));

                // Cached before the properties are injected, so a dependency whose Get calls back
                // into this one receives this object instead of causing a second build.
                _AudioSettingsViewModel = instance;
            }
    
            instance.Analytics = Kernel_MusicClientAnalytics.Get(depth + 1);
            instance.AudioQualityManager = Kernel_AudioQualityManager.Get(depth + 1);
            instance.SignInManager = Kernel_SignInManager.Get(depth + 1);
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
    
            // Returns the field, not the local, so a Clear or Rebind made during injection decides
            // the result.
            return _AudioSettingsViewModel;
        }

        /// <summary>
        /// Clear the internal reference to ensure we release all references to the actual object
        /// </summary>
        public static void Clear()
        {
            // The next Get builds and injects a new instance.
            _AudioSettingsViewModel = null;
        }

        /// <summary>
        /// Allow injection source to change the original type registered in the container
        /// </summary>
        public static void Rebind(AudioSettingsViewModel value)
        {
            // Later Get calls return this object as-is, with no property injection; null acts like
            // Clear.
            _AudioSettingsViewModel = value;
        }
    }
}
