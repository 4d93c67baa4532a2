
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.Store;
    
    
    /// <summary>
    /// Provides a factory method for creating instances of StoreGenreDrilldownViewModel
    /// </summary>
    [CoverageExclude]
    public static class Kernel_StoreGenreDrilldownViewModel
    {
        
        /// <summary>
        /// Keeps the most recently built instance; Get does not check it before building.
        /// </summary>
        private static StoreGenreDrilldownViewModel _StoreGenreDrilldownViewModel;
        
        /// <summary>
        /// Creates and initializes a new instance of the <see cref="StoreGenreDrilldownViewModel"/> class.
        /// </summary>
        /// <returns>A new and fully initialized instance of type <see cref="StoreGenreDrilldownViewModel"/>.</returns>
        public static StoreGenreDrilldownViewModel Get(int depth = 0)
        {
            // Every call constructs and wires a new instance, replacing whatever was stored here,
            // including a rebound value.
            _StoreGenreDrilldownViewModel = new ViewModels.Store.StoreGenreDrilldownViewModel();
            // Each dependency is resolved through its factory with depth + 1.
            _StoreGenreDrilldownViewModel.StoreSettings = Kernel_StoreSettings.Get(depth + 1);
            _StoreGenreDrilldownViewModel.ApplicationCulture = Kernel_ApplicationCulture.Get(depth + 1);
            _StoreGenreDrilldownViewModel.ApplicationScopeProgressIndicator = Kernel_ApplicationScopeProgressIndicator.Get(depth + 1);
            _StoreGenreDrilldownViewModel.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
            _StoreGenreDrilldownViewModel.ExceptionLog = Kernel_ExceptionLog.Get(depth + 1);
            _StoreGenreDrilldownViewModel.MessageBox = Kernel_MessageBox.Get(depth + 1);
            _StoreGenreDrilldownViewModel.MusicApiFactory = Kernel_MusicClientFactory.Get(depth + 1);
            _StoreGenreDrilldownViewModel.Navigation = Kernel_NavigationModel.Get(depth + 1);
            _StoreGenreDrilldownViewModel.ResponseErrorHandler = Kernel_ResponseErrorHandler.Get(depth + 1);
            _StoreGenreDrilldownViewModel.ErrorAlerter = Kernel_ErrorAlerter.Get(depth + 1);
            _StoreGenreDrilldownViewModel.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);

            return _StoreGenreDrilldownViewModel;
        }
        
        /// <summary>
        /// Causes the singleton instance to be cleared. For testing purposes.
        /// </summary>
        public static void Clear()
        {
            // Has no effect on later Get calls, which always build anew.
            _StoreGenreDrilldownViewModel = null;
        }
        
        /// <summary>
        /// Replace the singleton instance. For testing purposes.
        /// </summary>
        public static void Rebind(StoreGenreDrilldownViewModel value)
        {
            // The value is replaced on the next Get call and never returned by it.
            _StoreGenreDrilldownViewModel = value;
        }
    }
}
