using Nokia.Media.MusicClient.ViewModels.Settings;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Resolver for ScanViewModel: every Get builds a new instance; the field only records the
    /// latest one.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Only DI is here")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated DI resolver, only one type")]
    [CoverageExclude]
    public static class Kernel_ScanViewModel
    {
        private static ScanViewModel _ScanViewModel;
        
        /// <param name="depth">Dependency graph depth, for internal use only.</param>
        /// <returns>The newly created or previously initialized object.</returns>
        public static ScanViewModel Get(int depth = 0)
        {
            // No null check, so repeated calls never share an instance.
            var instance = new ScanViewModel();

            // Stored before injection so Clear or Rebind can act on it; there is no lock.
            _ScanViewModel = instance;
    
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

            // Returns the field, which another thread's Get or a Rebind may have replaced
            // meanwhile.
            return _ScanViewModel;
        }

        /// <summary>
        /// Clear the internal reference to ensure we release all references to the actual object
        /// </summary>
        public static void Clear()
        {
            _ScanViewModel = null;
        }

        /// <summary>
        /// Allow injection source to change the original type registered in the container
        /// </summary>
        public static void Rebind(ScanViewModel value)
        {
            _ScanViewModel = value;
        }
    }
}
