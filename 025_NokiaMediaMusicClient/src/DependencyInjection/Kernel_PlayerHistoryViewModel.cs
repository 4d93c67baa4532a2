
/*
 * Keeps one shared PlayerHistoryViewModel, created on first request and then given radio,
 * playback, media library, play history, sign-in and common view model services by property
 * assignment. Get double-checks around a lock on the view model's Type to construct and store the
 * instance, then makes the twenty assignments after leaving the lock. Later Get calls, and calls
 * after Rebind, return the stored object directly, while Clear makes the next call start over.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.PlayerHistory;
    
    
    /// <summary>
    /// Provides a factory method for creating instances of PlayerHistoryViewModel
    /// </summary>
    [CoverageExclude]
    public static class Kernel_PlayerHistoryViewModel
    {
        
        /// <summary>
        /// Null until the first Get or a Rebind; Clear puts it back to null.
        /// </summary>
        private static PlayerHistoryViewModel _PlayerHistoryViewModel;
        
        /// <summary>
        /// Creates and initializes a new instance of the <see cref="PlayerHistoryViewModel"/> class.
        /// </summary>
        /// <returns>A new and fully initialized instance of type <see cref="PlayerHistoryViewModel"/>.</returns>
        public static PlayerHistoryViewModel Get(int depth = 0)
        {
            if (_PlayerHistoryViewModel != null)
            {
                return _PlayerHistoryViewModel;
            }
            
            lock (typeof(PlayerHistoryViewModel))
            {
                if (_PlayerHistoryViewModel != null)
                {
                    return _PlayerHistoryViewModel;
                }

                // Other callers can see the stored instance as soon as this assignment runs,
                // before DataRepository or any other property below is set.
                _PlayerHistoryViewModel = new ViewModels.PlayerHistory.PlayerHistoryViewModel();
            }
            
            // Each of these Get calls is passed depth + 1, so with a top-level Get(0) all of them
            // receive 1. The services are requested in the order of these assignments.
            _PlayerHistoryViewModel.DataRepository = Kernel_RadioDataRepository.Get(depth + 1);
            _PlayerHistoryViewModel.InitiatePlaybackModel = Kernel_InitiatePlaybackModel.Get(depth + 1);
            _PlayerHistoryViewModel.MediaLibrary = Kernel_MediaLibrary.Get(depth + 1);
            _PlayerHistoryViewModel.OfflineRadio = Kernel_OfflineRadio.Get(depth + 1);
            _PlayerHistoryViewModel.PlayHistory = Kernel_PlayHistoryModel.Get(depth + 1);
            _PlayerHistoryViewModel.RadioContextFactory = Kernel_RadioContextFactory.Get(depth + 1);
            _PlayerHistoryViewModel.RadioEnabled = Kernel_RadioEnabled.Get(depth + 1);
            _PlayerHistoryViewModel.RadioTileModel = Kernel_RadioTileModel.Get(depth + 1);
            _PlayerHistoryViewModel.RecentRadioModel = Kernel_RecentRadioModel.Get(depth + 1);
            _PlayerHistoryViewModel.SignInManager = Kernel_SignInManager.Get(depth + 1);
            _PlayerHistoryViewModel.ApplicationCulture = Kernel_ApplicationCulture.Get(depth + 1);
            _PlayerHistoryViewModel.ApplicationScopeProgressIndicator = Kernel_ApplicationScopeProgressIndicator.Get(depth + 1);
            _PlayerHistoryViewModel.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
            _PlayerHistoryViewModel.ExceptionLog = Kernel_ExceptionLog.Get(depth + 1);
            _PlayerHistoryViewModel.MessageBox = Kernel_MessageBox.Get(depth + 1);
            _PlayerHistoryViewModel.MusicApiFactory = Kernel_MusicClientFactory.Get(depth + 1);
            _PlayerHistoryViewModel.Navigation = Kernel_NavigationModel.Get(depth + 1);
            _PlayerHistoryViewModel.ResponseErrorHandler = Kernel_ResponseErrorHandler.Get(depth + 1);
            _PlayerHistoryViewModel.ErrorAlerter = Kernel_ErrorAlerter.Get(depth + 1);
            _PlayerHistoryViewModel.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);

            // Returns the reference that the field holds, so every caller shares one view model
            // until Clear or Rebind.
            return _PlayerHistoryViewModel;
        }
        
        /// <summary>
        /// Causes the singleton instance to be cleared. For testing purposes.
        /// </summary>
        public static void Clear()
        {
            _PlayerHistoryViewModel = null;
        }
        
        /// <summary>
        /// Replace the singleton instance. For testing purposes.
        /// </summary>
        public static void Rebind(PlayerHistoryViewModel value)
        {
            // The supplied object is stored as is; Get will not assign any of the properties above
            // to it.
            _PlayerHistoryViewModel = value;
        }
    }
}
