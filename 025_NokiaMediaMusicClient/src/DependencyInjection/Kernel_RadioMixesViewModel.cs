/*
 * Lazily creates a RadioMixesViewModel and caches it, using an unlocked null check and a second
 * check under a lock so concurrent first calls store a single instance. The logger and sign-in
 * manager go into the constructor inside the lock. Feature, radio, store, playback and shared
 * application services are then set as properties outside it, each fetched with depth + 1. Clear
 * forces the next Get to rebuild, and Rebind swaps in an instance that Get returns without further
 * wiring.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.ViewModels.Radio;

    [CoverageExclude]
    public static class Kernel_RadioMixesViewModel
    {
        private static Nokia.Media.MusicClient.ViewModels.Radio.RadioMixesViewModel _RadioMixesViewModel;
        
        /// <summary>
        /// Gets an object of type RadioMixesViewModel.
        /// </summary>
        public static Nokia.Media.MusicClient.ViewModels.Radio.RadioMixesViewModel Get(int depth = 0)
        {
            // Once cached, the instance is returned directly and its properties are not set again.
            if ((Kernel_RadioMixesViewModel._RadioMixesViewModel != null))
            {
                return Kernel_RadioMixesViewModel._RadioMixesViewModel;
            }
            
            Nokia.Media.MusicClient.ViewModels.Radio.RadioMixesViewModel value;
            lock (typeof(Nokia.Media.MusicClient.ViewModels.Radio.RadioMixesViewModel))
            {
                // Guards against two threads that both passed the first check: only the one that
                // finds the field still null constructs an instance.
                if ((Kernel_RadioMixesViewModel._RadioMixesViewModel != null))
                {
                    return Kernel_RadioMixesViewModel._RadioMixesViewModel;
                }
                value = new Nokia.Media.MusicClient.ViewModels.Radio.RadioMixesViewModel(Kernel_MusicClientLogger.Get(depth + 1), Kernel_SignInManager.Get(depth + 1));
                // Stored before property wiring, so a nested Get that reaches this class again
                // sees this instance instead of making a new one.
                Kernel_RadioMixesViewModel._RadioMixesViewModel = value;
            }
            ;
            // Everything from here runs without the lock; a top-level Get() at depth 0 hands 1 to
            // each dependency's Get.
            value.FeatureInjection = Kernel_FeatureInjection.Get(depth + 1);
            value.OfflineRadio = Kernel_OfflineRadio.Get(depth + 1);
            value.RadioTileModel = Kernel_RadioTileModel.Get(depth + 1);
            value.StoreSettings = Kernel_StoreSettings.Get(depth + 1);
            value.InitiatePlaybackModel = Kernel_InitiatePlaybackModel.Get(depth + 1);
            value.OfflineRadio = Kernel_OfflineRadio.Get(depth + 1);
            value.RadioContextFactory = Kernel_RadioContextFactory.Get(depth + 1);
            value.RadioDataChargesWarning = Kernel_RadioDataChargesWarningModel.Get(depth + 1);
            value.RadioEnabled = Kernel_RadioEnabled.Get(depth + 1);
            value.ApplicationCulture = Kernel_ApplicationCulture.Get(depth + 1);
            value.ApplicationScopeProgressIndicator = Kernel_ApplicationScopeProgressIndicator.Get(depth + 1);
            value.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
            value.ExceptionLog = Kernel_ExceptionLog.Get(depth + 1);
            value.MessageBox = Kernel_MessageBox.Get(depth + 1);
            value.MusicApiFactory = Kernel_MusicClientFactory.Get(depth + 1);
            value.Navigation = Kernel_NavigationModel.Get(depth + 1);
            value.ResponseErrorHandler = Kernel_ResponseErrorHandler.Get(depth + 1);
            value.ErrorAlerter = Kernel_ErrorAlerter.Get(depth + 1);
            value.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);
            return Kernel_RadioMixesViewModel._RadioMixesViewModel;
        }

        /// <summary>
        /// Clears the RadioMixesViewModel singleton references.
        /// </summary>
        public static void Clear()
        {
            Kernel_RadioMixesViewModel._RadioMixesViewModel = null;
        }
        
        /// <summary>
        /// Sets the RadioMixesViewModel singleton reference.
        /// </summary>
        public static void Rebind(Nokia.Media.MusicClient.ViewModels.Radio.RadioMixesViewModel value)
        {
            Kernel_RadioMixesViewModel._RadioMixesViewModel = value;
        }
    }
}
