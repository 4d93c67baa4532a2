
/*
 * Builds and caches one ShareViewModel and gives it, through its properties, state, logging,
 * analytics, score trigger, phone task, serialiser and user event services plus the common view
 * model services. The object is created once under a lock and stored, the properties are then
 * assigned outside the lock, and every later Get returns the stored object. Clear and Rebind
 * overwrite the stored reference.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.Share;
    
    
    /// <summary>
    /// Provides a factory method for creating instances of ShareViewModel
    /// </summary>
    [CoverageExclude]
    public static class Kernel_ShareViewModel
    {
        
        private static ShareViewModel _ShareViewModel;
        
        /// <summary>
        /// Creates and initializes a new instance of the <see cref="ShareViewModel"/> class.
        /// </summary>
        /// <returns>A new and fully initialized instance of type <see cref="ShareViewModel"/>.</returns>
        public static ShareViewModel Get(int depth = 0)
        {
            if (_ShareViewModel != null)
            {
                return _ShareViewModel;
            }
            
            // Only creation is guarded: the lock covers the re-check and the constructor call, but
            // not the property assignments that follow.
            lock (typeof(ShareViewModel))
            {
                if (_ShareViewModel != null)
                {
                    return _ShareViewModel;
                }

                _ShareViewModel = new ViewModels.Share.ShareViewModel();
            }
            
            // Reached only by the thread whose call created the instance. If any of these Get
            // calls fails, the stored object stays partly wired and later calls still return it.
            _ShareViewModel.ApplicationState = Kernel_ApplicationState.Get(depth + 1);
            _ShareViewModel.ClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
            _ShareViewModel.MusicClientAnalytics = Kernel_MusicClientAnalytics.Get(depth + 1);
            _ShareViewModel.NetPromoterScoreTriggerModel = Kernel_NetPromoterScoreTriggerModel.Get(depth + 1);
            _ShareViewModel.PhoneTasks = Kernel_PhoneTasks.Get(depth + 1);
            _ShareViewModel.Serialiser = Kernel_Serialiser.Get(depth + 1);
            _ShareViewModel.UserEventFactory = Kernel_UserEventFactory.Get(depth + 1);
            _ShareViewModel.ApplicationCulture = Kernel_ApplicationCulture.Get(depth + 1);
            _ShareViewModel.ApplicationScopeProgressIndicator = Kernel_ApplicationScopeProgressIndicator.Get(depth + 1);
            _ShareViewModel.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
            _ShareViewModel.ExceptionLog = Kernel_ExceptionLog.Get(depth + 1);
            _ShareViewModel.MessageBox = Kernel_MessageBox.Get(depth + 1);
            _ShareViewModel.MusicApiFactory = Kernel_MusicClientFactory.Get(depth + 1);
            _ShareViewModel.Navigation = Kernel_NavigationModel.Get(depth + 1);
            _ShareViewModel.ResponseErrorHandler = Kernel_ResponseErrorHandler.Get(depth + 1);
            _ShareViewModel.ErrorAlerter = Kernel_ErrorAlerter.Get(depth + 1);
            _ShareViewModel.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);

            return _ShareViewModel;
        }
        
        /// <summary>
        /// Causes the singleton instance to be cleared. For testing purposes.
        /// </summary>
        public static void Clear()
        {
            // The next Get after this constructs a fresh ShareViewModel and requests all seventeen
            // services again.
            _ShareViewModel = null;
        }
        
        /// <summary>
        /// Replace the singleton instance. For testing purposes.
        /// </summary>
        public static void Rebind(ShareViewModel value)
        {
            // Whatever is passed here is what Get returns next; null is treated the same as after
            // Clear.
            _ShareViewModel = value;
        }
    }
}
