
/*
 * Lazily builds one shared ArtistBiographyViewModel and fills its service properties from the
 * matching Kernel_ classes. Get constructs the object under a lock and stores it, then assigns
 * each property; later calls return the stored object as is. Clear and Rebind overwrite that field
 * and so decide what the next Get returns.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.Store;
    
    
    /// <summary>
    /// Provides a factory method for creating instances of ArtistBiographyViewModel
    /// </summary>
    [CoverageExclude]
    public static class Kernel_ArtistBiographyViewModel
    {
        
        private static ArtistBiographyViewModel _ArtistBiographyViewModel;
        
        /// <summary>
        /// Creates and initializes a new instance of the <see cref="ArtistBiographyViewModel"/> class.
        /// </summary>
        /// <returns>A new and fully initialized instance of type <see cref="ArtistBiographyViewModel"/>.</returns>
        public static ArtistBiographyViewModel Get(int depth = 0)
        {
            // Once the field is set, by Get or Rebind, this returns it without locking and without
            // running the assignments below again.
            if (_ArtistBiographyViewModel != null)
            {
                return _ArtistBiographyViewModel;
            }
            
            lock (typeof(ArtistBiographyViewModel))
            {
                // Checked again under the lock because another thread may have stored an instance
                // after the first check; without it two instances could be built.
                if (_ArtistBiographyViewModel != null)
                {
                    return _ArtistBiographyViewModel;
                }

                // The field is stored and the lock released before any property is set. A Get that
                // reaches this class during the assignments below therefore returns the instance
                // with its later properties still unset.
                _ArtistBiographyViewModel = new ViewModels.Store.ArtistBiographyViewModel();
            }
            
            // Every dependency gets depth + 1: a top-level Get() passes 1 here, and those calls
            // pass 2 further down. These assignments run once per constructed instance.
            _ArtistBiographyViewModel.ApplicationState = Kernel_ApplicationState.Get(depth + 1);
            _ArtistBiographyViewModel.ClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
            _ArtistBiographyViewModel.PhoneTasks = Kernel_PhoneTasks.Get(depth + 1);
            _ArtistBiographyViewModel.Serialiser = Kernel_Serialiser.Get(depth + 1);
            _ArtistBiographyViewModel.ApplicationCulture = Kernel_ApplicationCulture.Get(depth + 1);
            _ArtistBiographyViewModel.ApplicationScopeProgressIndicator = Kernel_ApplicationScopeProgressIndicator.Get(depth + 1);
            _ArtistBiographyViewModel.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
            _ArtistBiographyViewModel.ExceptionLog = Kernel_ExceptionLog.Get(depth + 1);
            _ArtistBiographyViewModel.MessageBox = Kernel_MessageBox.Get(depth + 1);
            _ArtistBiographyViewModel.MusicApiFactory = Kernel_MusicClientFactory.Get(depth + 1);
            _ArtistBiographyViewModel.Navigation = Kernel_NavigationModel.Get(depth + 1);
            _ArtistBiographyViewModel.ResponseErrorHandler = Kernel_ResponseErrorHandler.Get(depth + 1);
            _ArtistBiographyViewModel.ErrorAlerter = Kernel_ErrorAlerter.Get(depth + 1);
            _ArtistBiographyViewModel.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);

            return _ArtistBiographyViewModel;
        }
        
        /// <summary>
        /// Causes the singleton instance to be cleared. For testing purposes.
        /// </summary>
        public static void Clear()
        {
            _ArtistBiographyViewModel = null;
        }
        
        /// <summary>
        /// Replace the singleton instance. For testing purposes.
        /// </summary>
        public static void Rebind(ArtistBiographyViewModel value)
        {
            // Get then returns a non-null value exactly as given, with no dependencies assigned to
            // it; Rebind(null) behaves like Clear.
            _ArtistBiographyViewModel = value;
        }
    }
}
