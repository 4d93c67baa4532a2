/*
 * Lazily creates one shared PrivacySettingsViewModel and returns it from later Get calls until
 * Clear or Rebind changes the cache. It is constructed without arguments under a lock, cached, and
 * then given twelve services, from privacy settings and terms of service to the application
 * dispatcher, each resolved at depth plus one.
 */
using Nokia.Media.MusicClient.ViewModels.Settings;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Only DI is here")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated DI resolver, only one type")]
    [CoverageExclude]
    public static class Kernel_PrivacySettingsViewModel
    {
        /// <summary>
        /// Null before the first Get and after Clear.
        /// </summary>
        private static PrivacySettingsViewModel _PrivacySettingsViewModel;
        
        /// <param name="depth">Dependency graph depth, for internal use only.</param>
        /// <returns>The newly created or previously initialized object.</returns>
        public static PrivacySettingsViewModel Get(int depth = 0)
        {
            // Existing instance: no lock, no re-injection.
            if (_PrivacySettingsViewModel != null)
            {
                return _PrivacySettingsViewModel;
            }

            PrivacySettingsViewModel instance;
            // Only one thread can create the instance; the inner check returns one built while
            // this thread waited.
            lock (typeof(PrivacySettingsViewModel))
            {
                if (_PrivacySettingsViewModel != null)
                {
                    return _PrivacySettingsViewModel;
                }

                instance = new PrivacySettingsViewModel();
                // Stored before injection so re-entrant calls to this Get during the property
                // calls see it.
                _PrivacySettingsViewModel = instance;
            }
    
            instance.PrivacySettings = Kernel_PrivacySettings.Get(depth + 1);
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
    
            // Returns the field, so a Clear or Rebind that ran during injection decides the
            // result.
            return _PrivacySettingsViewModel;
        }

        /// <summary>
        /// Clear the internal reference to ensure we release all references to the actual object
        /// </summary>
        public static void Clear()
        {
            // The next Get performs a full new build.
            _PrivacySettingsViewModel = null;
        }

        /// <summary>
        /// Allow injection source to change the original type registered in the container
        /// </summary>
        public static void Rebind(PrivacySettingsViewModel value)
        {
            // Get returns this object unchanged, skipping all property injection.
            _PrivacySettingsViewModel = value;
        }
    }
}
