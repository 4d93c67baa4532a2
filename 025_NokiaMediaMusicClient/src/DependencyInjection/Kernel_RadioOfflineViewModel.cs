/*
 * Lazily creates a RadioOfflineViewModel and keeps it in a static field, guarded by an unlocked
 * null check and a re-check under a lock. The constructor receives user entitlements and the
 * premium limits messager. Tile, feature, radio, playback and shared application services are
 * assigned as properties after the lock is released. Clear makes the next Get build and wire a new
 * instance, while Rebind installs one that Get returns without touching its properties.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.ViewModels.Radio;
    
    [CoverageExclude]
    public static class Kernel_RadioOfflineViewModel
    {
        private static Nokia.Media.MusicClient.ViewModels.Radio.RadioOfflineViewModel _RadioOfflineViewModel;
        
        /// <summary>
        /// Gets an object of type RadioOfflineViewModel.
        /// </summary>
        public static Nokia.Media.MusicClient.ViewModels.Radio.RadioOfflineViewModel Get(int depth = 0)
        {
            // Fast path for the cached case; no lock and no property assignment.
            if ((Kernel_RadioOfflineViewModel._RadioOfflineViewModel != null))
            {
                return Kernel_RadioOfflineViewModel._RadioOfflineViewModel;
            }
            
            Nokia.Media.MusicClient.ViewModels.Radio.RadioOfflineViewModel value;
            lock (typeof(Nokia.Media.MusicClient.ViewModels.Radio.RadioOfflineViewModel))
            {
                // Re-check under the lock, since another thread may have stored an instance after
                // this one's first check failed.
                if ((Kernel_RadioOfflineViewModel._RadioOfflineViewModel != null))
                {
                    return Kernel_RadioOfflineViewModel._RadioOfflineViewModel;
                }
                // Both constructor arguments are resolved inside the lock and before the field is
                // set, so they cannot receive this instance from the cache.
                value = new Nokia.Media.MusicClient.ViewModels.Radio.RadioOfflineViewModel(Kernel_UserEntitlements.Get(depth + 1), Kernel_PremiumLimitsMessager.Get(depth + 1));
                // The field is set before the properties, so a re-entrant Get for this type during
                // wiring returns this instance.
                Kernel_RadioOfflineViewModel._RadioOfflineViewModel = value;
            }
            ;
            // Property wiring happens outside the lock; each call passes depth + 1.
            value.PlayMeTileModel = Kernel_PlayMeTileModel.Get(depth + 1);
            value.RadioTileModel = Kernel_RadioTileModel.Get(depth + 1);
            value.FeatureInjection = Kernel_FeatureInjection.Get(depth + 1);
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
            return Kernel_RadioOfflineViewModel._RadioOfflineViewModel;
        }
        
        /// <summary>
        /// Clears the RadioOfflineViewModel singleton references.
        /// </summary>
        public static void Clear()
        {
            Kernel_RadioOfflineViewModel._RadioOfflineViewModel = null;
        }
        
        /// <summary>
        /// Sets the RadioOfflineViewModel singleton reference.
        /// </summary>
        public static void Rebind(Nokia.Media.MusicClient.ViewModels.Radio.RadioOfflineViewModel value)
        {
            Kernel_RadioOfflineViewModel._RadioOfflineViewModel = value;
        }
    }
}
