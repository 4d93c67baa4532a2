/*
 * Lazily creates a shared MainViewModel and caches it in a static field using double-checked
 * locking: an unlocked null check, then a second check under a lock before constructing. The
 * constructor gets the gigs-enabled model, and the remaining dependencies are set as properties
 * after the lock is released, each fetched from another kernel's Get with depth + 1. Clear drops
 * the cache so the next Get builds a new instance, and Rebind installs a caller-supplied one that
 * Get then returns without wiring it.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.ViewModels;
    
    [CoverageExclude]
    public static class Kernel_MainViewModel
    {
        /// <summary>
        /// Cached instance; null until the first Get, after Clear, or after Rebind(null).
        /// </summary>
        private static Nokia.Media.MusicClient.ViewModels.MainViewModel _MainViewModel;
        
        /// <summary>
        /// Gets an object of type MainViewModel.
        /// </summary>
        public static Nokia.Media.MusicClient.ViewModels.MainViewModel Get(int depth = 0)
        {
            // Fast path: once the instance exists, Get returns it without taking the lock or
            // setting any property again.
            if ((Kernel_MainViewModel._MainViewModel != null))
            {
                return Kernel_MainViewModel._MainViewModel;
            }
            
            Nokia.Media.MusicClient.ViewModels.MainViewModel value;
            lock (typeof(Nokia.Media.MusicClient.ViewModels.MainViewModel))
            {
                // Checked again under the lock because another thread may have created and stored
                // the instance between the first check and acquiring the lock; without this, two
                // instances could be built and the later one would replace the earlier in the
                // field.
                if ((Kernel_MainViewModel._MainViewModel != null))
                {
                    return Kernel_MainViewModel._MainViewModel;
                }
                // The constructor argument is resolved inside the lock and before the field is
                // set, so that dependency cannot be handed this instance through the cache.
                value = new Nokia.Media.MusicClient.ViewModels.MainViewModel(Kernel_GigsEnabledModel.Get(depth + 1));
                // Stored before the properties below are wired, so a nested Get that reaches this
                // class again during wiring takes the fast path and gets this same instance
                // instead of building a second one.
                Kernel_MainViewModel._MainViewModel = value;
            }
            ;
            // Property wiring runs outside the lock; each kernel call passes depth + 1, so a
            // top-level Get() at depth 0 passes 1 here and on every line below.
            value.AppTileModel = Kernel_AppTileModel.Get(depth + 1);
            value.ApplicationSettings = Kernel_ApplicationSettings.Get(depth + 1);
            value.DownloadPipeline = Kernel_DownloadPipeline.Get(depth + 1);
            value.FavouriteArtistImageModel = Kernel_FavouriteArtistImageModel.Get(depth + 1);
            value.FeatureInjection = Kernel_FeatureInjection.Get(depth + 1);
            value.InitiatePlaybackModel = Kernel_InitiatePlaybackModel.Get(depth + 1);
            value.LiveTileManager = Kernel_LiveTileManager.Get(depth + 1);
            value.MediaLibrary = Kernel_MediaLibrary.Get(depth + 1);
            value.MusicAnalytics = Kernel_MusicClientAnalytics.Get(depth + 1);
            value.NmuUserOperationFactory = Kernel_NmuUserOperationFactory.Get(depth + 1);
            value.NokiaAccountSettings = Kernel_NokiaAccountSettings.Get(depth + 1);
            value.NotificationsEnabledModel = Kernel_NotificationsEnabledModel.Get(depth + 1);
            value.NowPlayingModel = Kernel_NowPlayingModel.Get(depth + 1);
            value.OfflineRadio = Kernel_OfflineRadio.Get(depth + 1);
            value.PanoramaModel = Kernel_PanoramaModel.Get(depth + 1);
            value.PanoramaTileModel = Kernel_PanoramaTileModel.Get(depth + 1);
            value.PhoneTasks = Kernel_PhoneTasks.Get(depth + 1);
            value.PlayHistoryModel = Kernel_PlayHistoryModel.Get(depth + 1);
            value.PlayMeTileModel = Kernel_PlayMeTileModel.Get(depth + 1);
            value.PlayerModel = Kernel_PlayerModel.Get(depth + 1);
            value.RadioContextFactory = Kernel_RadioContextFactory.Get(depth + 1);
            value.RadioEnabled = Kernel_RadioEnabled.Get(depth + 1);
            value.RadioTileModel = Kernel_RadioTileModel.Get(depth + 1);
            value.RecentRadioModel = Kernel_RecentRadioModel.Get(depth + 1);
            value.RecentSearchFactory = Kernel_RecentSearchFactory.Get(depth + 1);
            value.SearchSuggestions = Kernel_StoreSearchSuggestions.Get(depth + 1);
            value.ShouldShowStoreModel = Kernel_ShouldShowStoreModel.Get(depth + 1);
            value.SignInManager = Kernel_SignInManager.Get(depth + 1);
            value.StoreSettings = Kernel_StoreSettings.Get(depth + 1);
            value.TasteProfile = Kernel_TasteProfile.Get(depth + 1);
            value.Toaster = Kernel_Toaster.Get(depth + 1);
            value.UpdateManager = Kernel_UpdateManager.Get(depth + 1);
            value.UserPreferences = Kernel_UserPreferences.Get(depth + 1);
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
            return Kernel_MainViewModel._MainViewModel;
        }

        /// <summary>
        /// Clears the MainViewModel singleton references.
        /// </summary>
        public static void Clear()
        {
            Kernel_MainViewModel._MainViewModel = null;
        }
        
        /// <summary>
        /// Sets the MainViewModel singleton reference.
        /// </summary>
        public static void Rebind(Nokia.Media.MusicClient.ViewModels.MainViewModel value)
        {
            Kernel_MainViewModel._MainViewModel = value;
        }
    }
}
