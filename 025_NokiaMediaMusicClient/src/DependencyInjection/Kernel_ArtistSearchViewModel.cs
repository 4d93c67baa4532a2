
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.Radio;
    
    
    /// <summary>
    /// Provides a factory method for creating instances of ArtistSearchViewModel
    /// </summary>
    [CoverageExclude]
    public static class Kernel_ArtistSearchViewModel
    {
        
        /// <summary>
        /// Holds the last instance built; Get never reuses it.
        /// </summary>
        private static ArtistSearchViewModel _ArtistSearchViewModel;
        
        /// <summary>
        /// Creates and initializes a new instance of the <see cref="ArtistSearchViewModel"/> class.
        /// </summary>
        /// <returns>A new and fully initialized instance of type <see cref="ArtistSearchViewModel"/>.</returns>
        public static ArtistSearchViewModel Get(int depth = 0)
        {
            // Each call builds a new instance. The dispatcher service goes to the constructor and
            // is requested again below for ApplicationDispatcher, so it is resolved twice per
            // call.
            _ArtistSearchViewModel = new ViewModels.Radio.ArtistSearchViewModel(Kernel_ApplicationDispatcherService.Get(depth + 1));
            // Property dependencies are set only after construction, each at depth + 1.
            _ArtistSearchViewModel.ArtistRadioSeedModel = Kernel_ArtistRadioSeedModel.Get(depth + 1);
            _ArtistSearchViewModel.SearchSuggestions = Kernel_ArtistSearchSuggestions.Get(depth + 1);
            _ArtistSearchViewModel.ApplicationCulture = Kernel_ApplicationCulture.Get(depth + 1);
            _ArtistSearchViewModel.ApplicationScopeProgressIndicator = Kernel_ApplicationScopeProgressIndicator.Get(depth + 1);
            _ArtistSearchViewModel.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
            _ArtistSearchViewModel.ExceptionLog = Kernel_ExceptionLog.Get(depth + 1);
            _ArtistSearchViewModel.MessageBox = Kernel_MessageBox.Get(depth + 1);
            _ArtistSearchViewModel.MusicApiFactory = Kernel_MusicClientFactory.Get(depth + 1);
            _ArtistSearchViewModel.Navigation = Kernel_NavigationModel.Get(depth + 1);
            _ArtistSearchViewModel.ResponseErrorHandler = Kernel_ResponseErrorHandler.Get(depth + 1);
            _ArtistSearchViewModel.ErrorAlerter = Kernel_ErrorAlerter.Get(depth + 1);
            _ArtistSearchViewModel.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);

            return _ArtistSearchViewModel;
        }
        
        /// <summary>
        /// Causes the singleton instance to be cleared. For testing purposes.
        /// </summary>
        public static void Clear()
        {
            // Does not change Get, which always builds anew.
            _ArtistSearchViewModel = null;
        }
        
        /// <summary>
        /// Replace the singleton instance. For testing purposes.
        /// </summary>
        public static void Rebind(ArtistSearchViewModel value)
        {
            // The next Get overwrites the bound value without returning it.
            _ArtistSearchViewModel = value;
        }
    }
}
