
/*
 * Creates one shared ArtistRadioViewModel on demand, passing a history object to its constructor
 * and assigning radio-related and common services through properties afterwards. Get returns the
 * stored instance when one exists; otherwise it constructs one under a lock and then wires the
 * properties outside the lock. Clear and Rebind reset or substitute the stored object.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.Radio;
    
    
    /// <summary>
    /// Provides a factory method for creating instances of ArtistRadioViewModel
    /// </summary>
    [CoverageExclude]
    public static class Kernel_ArtistRadioViewModel
    {
        
        private static ArtistRadioViewModel _ArtistRadioViewModel;
        
        /// <summary>
        /// Creates and initializes a new instance of the <see cref="ArtistRadioViewModel"/> class.
        /// </summary>
        /// <returns>A new and fully initialized instance of type <see cref="ArtistRadioViewModel"/>.</returns>
        public static ArtistRadioViewModel Get(int depth = 0)
        {
            if (_ArtistRadioViewModel != null)
            {
                return _ArtistRadioViewModel;
            }
            
            lock (typeof(ArtistRadioViewModel))
            {
                // This second test under the lock stops a thread that waited on the lock from
                // replacing an instance that another thread just stored.
                if (_ArtistRadioViewModel != null)
                {
                    return _ArtistRadioViewModel;
                }

                // Unlike the property dependencies, Kernel_History.Get runs inside the lock and
                // before the field is set, so other callers of this Get wait while it resolves. If
                // it throws, the field stays null and a later Get tries again.
                _ArtistRadioViewModel = new ViewModels.Radio.ArtistRadioViewModel(Kernel_History.Get(depth + 1));
            }
            
            // Assigned only after construction and outside the lock, so a Get that arrives
            // meanwhile already receives the stored instance, possibly before these properties are
            // filled. Every call passes depth + 1, so Get(0) gives 1.
            _ArtistRadioViewModel.ArtistRadioSeedModel = Kernel_ArtistRadioSeedModel.Get(depth + 1);
            _ArtistRadioViewModel.ArtistToImageUrl = Kernel_ArtistToImage.Get(depth + 1);
            _ArtistRadioViewModel.RadioTileModel = Kernel_RadioTileModel.Get(depth + 1);
            _ArtistRadioViewModel.InitiatePlaybackModel = Kernel_InitiatePlaybackModel.Get(depth + 1);
            _ArtistRadioViewModel.OfflineRadio = Kernel_OfflineRadio.Get(depth + 1);
            _ArtistRadioViewModel.RadioContextFactory = Kernel_RadioContextFactory.Get(depth + 1);
            _ArtistRadioViewModel.RadioDataChargesWarning = Kernel_RadioDataChargesWarningModel.Get(depth + 1);
            _ArtistRadioViewModel.RadioEnabled = Kernel_RadioEnabled.Get(depth + 1);
            _ArtistRadioViewModel.ApplicationCulture = Kernel_ApplicationCulture.Get(depth + 1);
            _ArtistRadioViewModel.ApplicationScopeProgressIndicator = Kernel_ApplicationScopeProgressIndicator.Get(depth + 1);
            _ArtistRadioViewModel.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
            _ArtistRadioViewModel.ExceptionLog = Kernel_ExceptionLog.Get(depth + 1);
            _ArtistRadioViewModel.MessageBox = Kernel_MessageBox.Get(depth + 1);
            _ArtistRadioViewModel.MusicApiFactory = Kernel_MusicClientFactory.Get(depth + 1);
            _ArtistRadioViewModel.Navigation = Kernel_NavigationModel.Get(depth + 1);
            _ArtistRadioViewModel.ResponseErrorHandler = Kernel_ResponseErrorHandler.Get(depth + 1);
            _ArtistRadioViewModel.ErrorAlerter = Kernel_ErrorAlerter.Get(depth + 1);
            _ArtistRadioViewModel.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);

            return _ArtistRadioViewModel;
        }
        
        /// <summary>
        /// Causes the singleton instance to be cleared. For testing purposes.
        /// </summary>
        public static void Clear()
        {
            _ArtistRadioViewModel = null;
        }
        
        /// <summary>
        /// Replace the singleton instance. For testing purposes.
        /// </summary>
        public static void Rebind(ArtistRadioViewModel value)
        {
            // Get returns a rebound non-null value untouched: it is given neither the history
            // argument nor any of the property assignments from this class.
            _ArtistRadioViewModel = value;
        }
    }
}
