/*
 * Lazily builds a shared PlayerViewModel and caches it behind an unlocked null check and a locked
 * re-check. Its constructor takes the player model, now-playing model and player events manager.
 * The other collaborators, among them lyrics, radio, store, image pipeline and analytics services,
 * are set as properties after the lock is released. Every nested Get receives depth + 1. Clear
 * empties the cache so the next Get builds anew, and Rebind substitutes an instance that Get then
 * returns unchanged.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.ViewModels.Player;
    
    [CoverageExclude]
    public static class Kernel_PlayerViewModel
    {
        /// <summary>
        /// Shared instance returned by Get whenever it is non-null; written by Get, Clear and
        /// Rebind.
        /// </summary>
        private static Nokia.Media.MusicClient.ViewModels.Player.PlayerViewModel _PlayerViewModel;
        
        /// <summary>
        /// Gets an object of type PlayerViewModel.
        /// </summary>
        public static Nokia.Media.MusicClient.ViewModels.Player.PlayerViewModel Get(int depth = 0)
        {
            if ((Kernel_PlayerViewModel._PlayerViewModel != null))
            {
                return Kernel_PlayerViewModel._PlayerViewModel;
            }
            
            Nokia.Media.MusicClient.ViewModels.Player.PlayerViewModel value;
            lock (typeof(Nokia.Media.MusicClient.ViewModels.Player.PlayerViewModel))
            {
                // Second check inside the lock: if another thread stored an instance while this
                // one waited, that instance is returned and no second view model is built.
                if ((Kernel_PlayerViewModel._PlayerViewModel != null))
                {
                    return Kernel_PlayerViewModel._PlayerViewModel;
                }
                // The three constructor dependencies are fetched inside the lock and before the
                // field is set; with depth 0 at the top, each receives 1.
                value = new Nokia.Media.MusicClient.ViewModels.Player.PlayerViewModel(Kernel_PlayerModel.Get(depth + 1), Kernel_NowPlayingModel.Get(depth + 1), Kernel_PlayerEventsManager.Get(depth + 1));
                // Storing the instance before the property assignments lets any nested Get that
                // comes back to this class receive it through the fast path.
                Kernel_PlayerViewModel._PlayerViewModel = value;
            }
            ;
            // The remaining dependencies are assigned after the lock is released, each from its
            // own kernel's Get.
            value.Lyrics = Kernel_LyricsControlVm.Get(depth + 1);
            value.MediaLibrary = Kernel_MediaLibrary.Get(depth + 1);
            value.MediaNavigation = Kernel_MediaNavigation.Get(depth + 1);
            value.RadioEnabled = Kernel_RadioEnabled.Get(depth + 1);
            value.StoreSettings = Kernel_StoreSettings.Get(depth + 1);
            value.ShouldShowStoreModel = Kernel_ShouldShowStoreModel.Get(depth + 1);
            value.RadioTileModel = Kernel_RadioTileModel.Get(depth + 1);
            value.ArtistToImageUrl = Kernel_ArtistToImage.Get(depth + 1);
            value.Analytics = Kernel_MusicClientAnalytics.Get(depth + 1);
            value.PremiumConcurrencyManager = Kernel_PremiumConcurrencyManager.Get(depth + 1);
            value.UserEntitlements = Kernel_UserEntitlements.Get(depth + 1);
            value.MoreInfo = Kernel_MoreInfoModel.Get(depth + 1);
            value.OfflineRadio = Kernel_OfflineRadio.Get(depth + 1);
            value.PlayMeTileModel = Kernel_PlayMeTileModel.Get(depth + 1);
            value.ShareFactory = Kernel_MixShareFactory.Get(depth + 1);
            value.NotificationsEnabled = Kernel_NotificationsEnabledModel.Get(depth + 1);
            value.TasteProfile = Kernel_TasteProfile.Get(depth + 1);
            value.SurveyManager = Kernel_SurveyManager.Get(depth + 1);
            value.Serialiser = Kernel_Serialiser.Get(depth + 1);
            value.ImageCachePipeline = Kernel_ImageCachePipeline.Get(depth + 1);
            value.ImageProcessor = Kernel_ImageProcessor.Get(depth + 1);
            value.UserHistoryNavigating = Kernel_UserHistoryNavigating.Get(depth + 1);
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
            return Kernel_PlayerViewModel._PlayerViewModel;
        }

        /// <summary>
        /// Clears the PlayerViewModel singleton references.
        /// </summary>
        public static void Clear()
        {
            Kernel_PlayerViewModel._PlayerViewModel = null;
        }
        
        /// <summary>
        /// Sets the PlayerViewModel singleton reference.
        /// </summary>
        public static void Rebind(Nokia.Media.MusicClient.ViewModels.Player.PlayerViewModel value)
        {
            // Get returns this value as is on later calls, without setting its properties; passing
            // null makes the next Get build a new instance.
            Kernel_PlayerViewModel._PlayerViewModel = value;
        }
    }
}
