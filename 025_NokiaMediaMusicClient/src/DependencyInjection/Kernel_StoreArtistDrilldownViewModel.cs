
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.Store;
    
    
    /// <summary>
    /// Provides a factory method for creating instances of StoreArtistDrilldownViewModel
    /// </summary>
    [CoverageExclude]
    public static class Kernel_StoreArtistDrilldownViewModel
    {
        
        /// <summary>
        /// Only remembers the last built instance; Get never reads it, so it does not make this
        /// type a shared one.
        /// </summary>
        private static StoreArtistDrilldownViewModel _StoreArtistDrilldownViewModel;
        
        /// <summary>
        /// Creates and initializes a new instance of the <see cref="StoreArtistDrilldownViewModel"/> class.
        /// </summary>
        /// <returns>A new and fully initialized instance of type <see cref="StoreArtistDrilldownViewModel"/>.</returns>
        public static StoreArtistDrilldownViewModel Get(int depth = 0)
        {
            // A new instance is created on every call, so each caller gets its own view model with
            // fresh wiring. Rebind and Clear therefore have no effect on what Get returns.
            _StoreArtistDrilldownViewModel = new ViewModels.Store.StoreArtistDrilldownViewModel();
            // The dependencies themselves come from their own factories at depth + 1 and may be
            // shared.
            _StoreArtistDrilldownViewModel.ArtistToImageUrl = Kernel_ArtistToImage.Get(depth + 1);
            _StoreArtistDrilldownViewModel.FeatureInjection = Kernel_FeatureInjection.Get(depth + 1);
            _StoreArtistDrilldownViewModel.MoreInfo = Kernel_MoreInfoModel.Get(depth + 1);
            _StoreArtistDrilldownViewModel.StoreTileModel = Kernel_StoreTileModel.Get(depth + 1);
            _StoreArtistDrilldownViewModel.ApplicationCulture = Kernel_ApplicationCulture.Get(depth + 1);
            _StoreArtistDrilldownViewModel.ApplicationScopeProgressIndicator = Kernel_ApplicationScopeProgressIndicator.Get(depth + 1);
            _StoreArtistDrilldownViewModel.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
            _StoreArtistDrilldownViewModel.ExceptionLog = Kernel_ExceptionLog.Get(depth + 1);
            _StoreArtistDrilldownViewModel.MessageBox = Kernel_MessageBox.Get(depth + 1);
            _StoreArtistDrilldownViewModel.MusicApiFactory = Kernel_MusicClientFactory.Get(depth + 1);
            _StoreArtistDrilldownViewModel.Navigation = Kernel_NavigationModel.Get(depth + 1);
            _StoreArtistDrilldownViewModel.ResponseErrorHandler = Kernel_ResponseErrorHandler.Get(depth + 1);
            _StoreArtistDrilldownViewModel.ErrorAlerter = Kernel_ErrorAlerter.Get(depth + 1);
            _StoreArtistDrilldownViewModel.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);

            return _StoreArtistDrilldownViewModel;
        }
        
        /// <summary>
        /// Causes the singleton instance to be cleared. For testing purposes.
        /// </summary>
        public static void Clear()
        {
            // Only drops the stored reference; Get builds a new instance regardless.
            _StoreArtistDrilldownViewModel = null;
        }
        
        /// <summary>
        /// Replace the singleton instance. For testing purposes.
        /// </summary>
        public static void Rebind(StoreArtistDrilldownViewModel value)
        {
            // Get overwrites this field before reading it, so the bound value is never returned.
            _StoreArtistDrilldownViewModel = value;
        }
    }
}
