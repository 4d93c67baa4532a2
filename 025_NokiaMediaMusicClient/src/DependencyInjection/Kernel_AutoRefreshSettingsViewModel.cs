using Nokia.Media.MusicClient.ViewModels.Settings;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Resolver for AutoRefreshSettingsViewModel: builds a new instance on every Get.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Only DI is here")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated DI resolver, only one type")]
    [CoverageExclude]
    public static class Kernel_AutoRefreshSettingsViewModel
    {
        private static AutoRefreshSettingsViewModel _AutoRefreshSettingsViewModel;
        
        /// <param name="depth">Dependency graph depth, for internal use only.</param>
        /// <returns>The newly created or previously initialized object.</returns>
        public static AutoRefreshSettingsViewModel Get(int depth = 0)
        {
            // The offline radio service is a constructor argument, so it is resolved before the
            // instance exists and is available to the constructor.
            var instance = new AutoRefreshSettingsViewModel(
                Kernel_OfflineRadio.Get(depth + 1));

            // Overwrites any earlier instance; nothing is reused.
            _AutoRefreshSettingsViewModel = instance;
    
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

            // Returns the field rather than the local, so a concurrent Get or Rebind can change
            // the result.
            return _AutoRefreshSettingsViewModel;
        }

        /// <summary>
        /// Clear the internal reference to ensure we release all references to the actual object
        /// </summary>
        public static void Clear()
        {
            _AutoRefreshSettingsViewModel = null;
        }

        /// <summary>
        /// Allow injection source to change the original type registered in the container
        /// </summary>
        public static void Rebind(AutoRefreshSettingsViewModel value)
        {
            _AutoRefreshSettingsViewModel = value;
        }
    }
}
