/*
 * Lazily builds a SelectArtistsFtuViewModel with its parameterless constructor and caches it,
 * using an unlocked null check followed by a locked re-check. After the lock, the artist selector
 * result model, feature injection, playback, analytics, sign-in and shared application services
 * are set as properties from other kernels' Get methods with depth + 1. Clear and Rebind replace
 * the cached field, which Get returns on every later call while it is non-null.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.ViewModels.FTU;
    
    [CoverageExclude]
    public static class Kernel_SelectArtistsFtuViewModel
    {
        private static Nokia.Media.MusicClient.ViewModels.FTU.SelectArtistsFtuViewModel _SelectArtistsFtuViewModel;
        
        /// <summary>
        /// Gets an object of type SelectArtistsFtuViewModel.
        /// </summary>
        public static Nokia.Media.MusicClient.ViewModels.FTU.SelectArtistsFtuViewModel Get(int depth = 0)
        {
            // A non-null field means the instance is already built, so it is returned without
            // locking or rewiring.
            if ((Kernel_SelectArtistsFtuViewModel._SelectArtistsFtuViewModel != null))
            {
                return Kernel_SelectArtistsFtuViewModel._SelectArtistsFtuViewModel;
            }
            
            Nokia.Media.MusicClient.ViewModels.FTU.SelectArtistsFtuViewModel value;
            lock (typeof(Nokia.Media.MusicClient.ViewModels.FTU.SelectArtistsFtuViewModel))
            {
                // Re-checked inside the lock so that, of two threads racing on the first call,
                // only one constructs and stores an instance.
                if ((Kernel_SelectArtistsFtuViewModel._SelectArtistsFtuViewModel != null))
                {
                    return Kernel_SelectArtistsFtuViewModel._SelectArtistsFtuViewModel;
                }
                value = new Nokia.Media.MusicClient.ViewModels.FTU.SelectArtistsFtuViewModel();
                // Assigned before the properties, so a nested Get that reaches this class during
                // wiring returns this object.
                Kernel_SelectArtistsFtuViewModel._SelectArtistsFtuViewModel = value;
            }
            ;
            // Wiring happens outside the lock; a top-level Get() at depth 0 passes 1 to each of
            // these calls.
            value.ArtistSelectorResultModel = Kernel_ArtistSelectorResultModel.Get(depth + 1);
            value.FeatureInjection = Kernel_FeatureInjection.Get(depth + 1);
            value.InitiatePlayback = Kernel_InitiatePlaybackModel.Get(depth + 1);
            value.MusicClientAnalytics = Kernel_MusicClientAnalytics.Get(depth + 1);
            value.SignInManager = Kernel_SignInManager.Get(depth + 1);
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
            return Kernel_SelectArtistsFtuViewModel._SelectArtistsFtuViewModel;
        }

        /// <summary>
        /// Clears the SelectArtistsFtuViewModel singleton references.
        /// </summary>
        public static void Clear()
        {
            Kernel_SelectArtistsFtuViewModel._SelectArtistsFtuViewModel = null;
        }
        
        /// <summary>
        /// Sets the SelectArtistsFtuViewModel singleton reference.
        /// </summary>
        public static void Rebind(Nokia.Media.MusicClient.ViewModels.FTU.SelectArtistsFtuViewModel value)
        {
            Kernel_SelectArtistsFtuViewModel._SelectArtistsFtuViewModel = value;
        }
    }
}
