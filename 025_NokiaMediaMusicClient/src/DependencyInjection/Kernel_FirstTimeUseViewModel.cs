
/*
 * Lazily creates a single FirstTimeUseViewModel from two constructor dependencies, a panorama
 * model and a playback model. It then sets the settings, analytics, privacy, taste profile, terms
 * and location permission services together with the common ones. Construction happens under a
 * lock, and the result is stored before the properties are set outside it.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.FTU;
    
    
    /// <summary>
    /// Provides a factory method for creating instances of FirstTimeUseViewModel
    /// </summary>
    [CoverageExclude]
    public static class Kernel_FirstTimeUseViewModel
    {
        
        private static FirstTimeUseViewModel _FirstTimeUseViewModel;
        
        /// <summary>
        /// Creates and initializes a new instance of the <see cref="FirstTimeUseViewModel"/> class.
        /// </summary>
        /// <returns>A new and fully initialized instance of type <see cref="FirstTimeUseViewModel"/>.</returns>
        public static FirstTimeUseViewModel Get(int depth = 0)
        {
            if (_FirstTimeUseViewModel != null)
            {
                return _FirstTimeUseViewModel;
            }
            
            lock (typeof(FirstTimeUseViewModel))
            {
                // Re-check under the lock: a thread that blocked while another built the instance
                // returns that instance here instead of building a second one.
                if (_FirstTimeUseViewModel != null)
                {
                    return _FirstTimeUseViewModel;
                }

                // Both constructor arguments are fetched inside the lock with depth + 1, panorama
                // model first. While they resolve the field is still null, so only the lock holds
                // back other callers of this Get.
                _FirstTimeUseViewModel = new ViewModels.FTU.FirstTimeUseViewModel(Kernel_PanoramaModel.Get(depth + 1), Kernel_InitiatePlaybackModel.Get(depth + 1));
            }
            
            // Property injection starts only after the lock is released, and it runs once, on the
            // thread that built the instance.
            _FirstTimeUseViewModel.ApplicationSettings = Kernel_ApplicationSettings.Get(depth + 1);
            _FirstTimeUseViewModel.MusicClientAnalytics = Kernel_MusicClientAnalytics.Get(depth + 1);
            _FirstTimeUseViewModel.PrivacySettings = Kernel_PrivacySettings.Get(depth + 1);
            _FirstTimeUseViewModel.TasteProfile = Kernel_TasteProfile.Get(depth + 1);
            _FirstTimeUseViewModel.TermsOfService = Kernel_TermsOfService.Get(depth + 1);
            _FirstTimeUseViewModel.UserLocationPermission = Kernel_SharedUserLocationPermission.Get(depth + 1);
            _FirstTimeUseViewModel.ApplicationCulture = Kernel_ApplicationCulture.Get(depth + 1);
            _FirstTimeUseViewModel.ApplicationScopeProgressIndicator = Kernel_ApplicationScopeProgressIndicator.Get(depth + 1);
            _FirstTimeUseViewModel.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
            _FirstTimeUseViewModel.ExceptionLog = Kernel_ExceptionLog.Get(depth + 1);
            _FirstTimeUseViewModel.MessageBox = Kernel_MessageBox.Get(depth + 1);
            _FirstTimeUseViewModel.MusicApiFactory = Kernel_MusicClientFactory.Get(depth + 1);
            _FirstTimeUseViewModel.Navigation = Kernel_NavigationModel.Get(depth + 1);
            _FirstTimeUseViewModel.ResponseErrorHandler = Kernel_ResponseErrorHandler.Get(depth + 1);
            _FirstTimeUseViewModel.ErrorAlerter = Kernel_ErrorAlerter.Get(depth + 1);
            _FirstTimeUseViewModel.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);

            return _FirstTimeUseViewModel;
        }
        
        /// <summary>
        /// Causes the singleton instance to be cleared. For testing purposes.
        /// </summary>
        public static void Clear()
        {
            _FirstTimeUseViewModel = null;
        }
        
        /// <summary>
        /// Replace the singleton instance. For testing purposes.
        /// </summary>
        public static void Rebind(FirstTimeUseViewModel value)
        {
            // After Rebind with a non-null value, Get hands back that object and does not call the
            // Get of either constructor dependency.
            _FirstTimeUseViewModel = value;
        }
    }
}
