
/*
 * Provides a single lazily built DiagnosticsViewModel whose properties hold device, network,
 * sign-in, settings and version services as well as the common view model services. The first Get
 * constructs it under a lock and stores it, then assigns the properties in sequence; each later
 * Get returns the stored object. Clear drops it so the next Get rebuilds, and Rebind installs a
 * replacement that Get returns unchanged.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.Settings;
    
    
    /// <summary>
    /// Provides a factory method for creating instances of DiagnosticsViewModel
    /// </summary>
    [CoverageExclude]
    public static class Kernel_DiagnosticsViewModel
    {
        
        private static DiagnosticsViewModel _DiagnosticsViewModel;
        
        /// <summary>
        /// Creates and initializes a new instance of the <see cref="DiagnosticsViewModel"/> class.
        /// </summary>
        /// <returns>A new and fully initialized instance of type <see cref="DiagnosticsViewModel"/>.</returns>
        public static DiagnosticsViewModel Get(int depth = 0)
        {
            // This read takes no lock: a non-null field ends the call at once, whether it came
            // from an earlier Get or from Rebind.
            if (_DiagnosticsViewModel != null)
            {
                return _DiagnosticsViewModel;
            }
            
            lock (typeof(DiagnosticsViewModel))
            {
                if (_DiagnosticsViewModel != null)
                {
                    return _DiagnosticsViewModel;
                }

                // Constructed with no arguments and stored while the lock is still held; the lock
                // is released before any services are attached.
                _DiagnosticsViewModel = new ViewModels.Settings.DiagnosticsViewModel();
            }
            
            // Nineteen property assignments follow, one per service, each passing depth + 1. If
            // one of these Get calls throws, the stored instance stays in place with the remaining
            // properties unset, and later Get calls return it as it is.
            _DiagnosticsViewModel.DeviceIdentifiers = Kernel_DeviceIdentifiers.Get(depth + 1);
            _DiagnosticsViewModel.GeoProvider = Kernel_GeoProvider.Get(depth + 1);
            _DiagnosticsViewModel.HttpWebRequestFactory = Kernel_HttpWebRequestFactory.Get(depth + 1);
            _DiagnosticsViewModel.LiveTileManager = Kernel_LiveTileManager.Get(depth + 1);
            _DiagnosticsViewModel.NoaInterface = Kernel_NoaInterface.Get(depth + 1);
            _DiagnosticsViewModel.Serialiser = Kernel_Serialiser.Get(depth + 1);
            _DiagnosticsViewModel.SignInManager = Kernel_SignInManager.Get(depth + 1);
            _DiagnosticsViewModel.StoreSettings = Kernel_StoreSettings.Get(depth + 1);
            _DiagnosticsViewModel.VersionModel = Kernel_VersionModel.Get(depth + 1);
            _DiagnosticsViewModel.ApplicationCulture = Kernel_ApplicationCulture.Get(depth + 1);
            _DiagnosticsViewModel.ApplicationScopeProgressIndicator = Kernel_ApplicationScopeProgressIndicator.Get(depth + 1);
            _DiagnosticsViewModel.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
            _DiagnosticsViewModel.ExceptionLog = Kernel_ExceptionLog.Get(depth + 1);
            _DiagnosticsViewModel.MessageBox = Kernel_MessageBox.Get(depth + 1);
            _DiagnosticsViewModel.MusicApiFactory = Kernel_MusicClientFactory.Get(depth + 1);
            _DiagnosticsViewModel.Navigation = Kernel_NavigationModel.Get(depth + 1);
            _DiagnosticsViewModel.ResponseErrorHandler = Kernel_ResponseErrorHandler.Get(depth + 1);
            _DiagnosticsViewModel.ErrorAlerter = Kernel_ErrorAlerter.Get(depth + 1);
            _DiagnosticsViewModel.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);

            return _DiagnosticsViewModel;
        }
        
        /// <summary>
        /// Causes the singleton instance to be cleared. For testing purposes.
        /// </summary>
        public static void Clear()
        {
            // Setting null makes the next Get create and wire a different instance; references
            // already handed out keep pointing at the old one.
            _DiagnosticsViewModel = null;
        }
        
        /// <summary>
        /// Replace the singleton instance. For testing purposes.
        /// </summary>
        public static void Rebind(DiagnosticsViewModel value)
        {
            _DiagnosticsViewModel = value;
        }
    }
}
