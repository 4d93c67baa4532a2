/*
 * Lazily creates one shared LocationSettingsViewModel and returns it from every later Get until
 * Clear or Rebind changes the cache. Creation runs under a lock on the view model's Type, the
 * object is cached, and then its twelve properties, including the shared location permission and
 * terms of service, are set from other Kernel_ resolvers at depth plus one. The depth value is
 * only forwarded; nothing here reads it.
 */
using Nokia.Media.MusicClient.ViewModels.Settings;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Only DI is here")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated DI resolver, only one type")]
    [CoverageExclude]
    public static class Kernel_LocationSettingsViewModel
    {
        /// <summary>
        /// Cached instance shared by all callers; null forces a rebuild.
        /// </summary>
        private static LocationSettingsViewModel _LocationSettingsViewModel;
        
        /// <param name="depth">Dependency graph depth, for internal use only.</param>
        /// <returns>The newly created or previously initialized object.</returns>
        public static LocationSettingsViewModel Get(int depth = 0)
        {
            // Skips the lock on every call after the first.
            if (_LocationSettingsViewModel != null)
            {
                return _LocationSettingsViewModel;
            }

            LocationSettingsViewModel instance;
            lock (typeof(LocationSettingsViewModel))
            {
                // Double check: another thread may have created it while this one was blocked.
                if (_LocationSettingsViewModel != null)
                {
                    return _LocationSettingsViewModel;
                }

                instance = new LocationSettingsViewModel();
                // Cached before injection, so a re-entrant Get from a dependency below returns
                // this object rather than building another.
                _LocationSettingsViewModel = instance;
            }
    
            instance.SharedUserLocationPermission = Kernel_SharedUserLocationPermission.Get(depth + 1);
            instance.TermsOfService = Kernel_TermsOfService.Get(depth + 1);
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
    
            // Returns the cached field, so a Clear or Rebind during injection changes the result.
            return _LocationSettingsViewModel;
        }

        /// <summary>
        /// Clear the internal reference to ensure we release all references to the actual object
        /// </summary>
        public static void Clear()
        {
            // Forgets the instance; the next Get repeats the whole build and injection.
            _LocationSettingsViewModel = null;
        }

        /// <summary>
        /// Allow injection source to change the original type registered in the container
        /// </summary>
        public static void Rebind(LocationSettingsViewModel value)
        {
            // A rebound object is handed out as-is; Get never injects into it.
            _LocationSettingsViewModel = value;
        }
    }
}
