
/*
 * Holds a single lazily created ArtistImageGalleryViewModel and injects its services through
 * property setters, including an image cache pipeline and a media library. Get checks, locks,
 * checks again and constructs, then performs the assignments outside the lock; every later call
 * returns early with the stored field. Clear forces a rebuild on the next Get, and Rebind
 * substitutes an object that Get then returns without wiring it.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.Store;
    
    
    /// <summary>
    /// Provides a factory method for creating instances of ArtistImageGalleryViewModel
    /// </summary>
    [CoverageExclude]
    public static class Kernel_ArtistImageGalleryViewModel
    {
        
        /// <summary>
        /// Shared by Get, Clear and Rebind; it is the only state this class keeps.
        /// </summary>
        private static ArtistImageGalleryViewModel _ArtistImageGalleryViewModel;
        
        /// <summary>
        /// Creates and initializes a new instance of the <see cref="ArtistImageGalleryViewModel"/> class.
        /// </summary>
        /// <returns>A new and fully initialized instance of type <see cref="ArtistImageGalleryViewModel"/>.</returns>
        public static ArtistImageGalleryViewModel Get(int depth = 0)
        {
            if (_ArtistImageGalleryViewModel != null)
            {
                return _ArtistImageGalleryViewModel;
            }
            
            // Locking on typeof(ArtistImageGalleryViewModel) makes creation run one at a time
            // among callers of this Get and any other code that locks the same Type object.
            lock (typeof(ArtistImageGalleryViewModel))
            {
                if (_ArtistImageGalleryViewModel != null)
                {
                    return _ArtistImageGalleryViewModel;
                }

                // The constructor takes no arguments, so every service arrives afterwards through
                // the properties set below. The object is incomplete until the last assignment
                // finishes.
                _ArtistImageGalleryViewModel = new ViewModels.Store.ArtistImageGalleryViewModel();
            }
            
            // Runs only on the call that constructed the instance, since all other calls return at
            // one of the two checks above; each Kernel_ call receives depth + 1.
            _ArtistImageGalleryViewModel.ApplicationState = Kernel_ApplicationState.Get(depth + 1);
            _ArtistImageGalleryViewModel.ClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
            _ArtistImageGalleryViewModel.ImageCachePipeline = Kernel_ImageCachePipeline.Get(depth + 1);
            _ArtistImageGalleryViewModel.MediaLibrary = Kernel_MediaLibrary.Get(depth + 1);
            _ArtistImageGalleryViewModel.Serialiser = Kernel_Serialiser.Get(depth + 1);
            _ArtistImageGalleryViewModel.ApplicationCulture = Kernel_ApplicationCulture.Get(depth + 1);
            _ArtistImageGalleryViewModel.ApplicationScopeProgressIndicator = Kernel_ApplicationScopeProgressIndicator.Get(depth + 1);
            _ArtistImageGalleryViewModel.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
            _ArtistImageGalleryViewModel.ExceptionLog = Kernel_ExceptionLog.Get(depth + 1);
            _ArtistImageGalleryViewModel.MessageBox = Kernel_MessageBox.Get(depth + 1);
            _ArtistImageGalleryViewModel.MusicApiFactory = Kernel_MusicClientFactory.Get(depth + 1);
            _ArtistImageGalleryViewModel.Navigation = Kernel_NavigationModel.Get(depth + 1);
            _ArtistImageGalleryViewModel.ResponseErrorHandler = Kernel_ResponseErrorHandler.Get(depth + 1);
            _ArtistImageGalleryViewModel.ErrorAlerter = Kernel_ErrorAlerter.Get(depth + 1);
            _ArtistImageGalleryViewModel.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);

            return _ArtistImageGalleryViewModel;
        }
        
        /// <summary>
        /// Causes the singleton instance to be cleared. For testing purposes.
        /// </summary>
        public static void Clear()
        {
            // Only this field is reset; the next Get constructs a new view model and fetches every
            // dependency again from its Kernel_ class.
            _ArtistImageGalleryViewModel = null;
        }
        
        /// <summary>
        /// Replace the singleton instance. For testing purposes.
        /// </summary>
        public static void Rebind(ArtistImageGalleryViewModel value)
        {
            _ArtistImageGalleryViewModel = value;
        }
    }
}
