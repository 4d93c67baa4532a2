/*
 * Lazily creates a single MyMusicPlaylistViewModel through its parameterless constructor and
 * caches it. An unlocked check is followed by a locked re-check, so concurrent first calls agree
 * on one stored instance. After the lock, the instance's media, playback, navigation and shared
 * application services are set as properties from other kernels' Get methods. Clear and Rebind
 * only rewrite the cached field.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.ViewModels.MyMusic;
    
    [CoverageExclude]
    public static class Kernel_MyMusicPlaylistViewModel
    {
        private static Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicPlaylistViewModel _MyMusicPlaylistViewModel;
        
        /// <summary>
        /// Gets an object of type MyMusicPlaylistViewModel.
        /// </summary>
        public static Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicPlaylistViewModel Get(int depth = 0)
        {
            // A cached instance, including one supplied through Rebind, is returned as is, with no
            // property set on it.
            if ((Kernel_MyMusicPlaylistViewModel._MyMusicPlaylistViewModel != null))
            {
                return Kernel_MyMusicPlaylistViewModel._MyMusicPlaylistViewModel;
            }
            
            Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicPlaylistViewModel value;
            lock (typeof(Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicPlaylistViewModel))
            {
                // Re-checked under the lock for a thread that waited while another thread created
                // the instance.
                if ((Kernel_MyMusicPlaylistViewModel._MyMusicPlaylistViewModel != null))
                {
                    return Kernel_MyMusicPlaylistViewModel._MyMusicPlaylistViewModel;
                }
                value = new Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicPlaylistViewModel();
                // Published before wiring, so a re-entrant Get for this type during the property
                // assignments below returns this object rather than constructing another.
                Kernel_MyMusicPlaylistViewModel._MyMusicPlaylistViewModel = value;
            }
            ;
            // Runs after the lock is released; each dependency is requested with depth + 1.
            value.ApplicationSettings = Kernel_ApplicationSettings.Get(depth + 1);
            value.InitiatePlaybackModel = Kernel_InitiatePlaybackModel.Get(depth + 1);
            value.MediaLibrary = Kernel_MediaLibrary.Get(depth + 1);
            value.MediaNavigation = Kernel_MediaNavigation.Get(depth + 1);
            value.PlayHistory = Kernel_PlayHistoryModel.Get(depth + 1);
            value.PlayerModel = Kernel_PlayerModel.Get(depth + 1);
            value.RestoreModel = Kernel_RestoreModel.Get(depth + 1);
            value.ZuneProcessor = Kernel_Processor.Get(depth + 1);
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
            return Kernel_MyMusicPlaylistViewModel._MyMusicPlaylistViewModel;
        }
        
        /// <summary>
        /// Clears the MyMusicPlaylistViewModel singleton references.
        /// </summary>
        public static void Clear()
        {
            // After this, the next Get builds and wires a fresh instance; references already
            // handed out keep pointing at the old one.
            Kernel_MyMusicPlaylistViewModel._MyMusicPlaylistViewModel = null;
        }
        
        /// <summary>
        /// Sets the MyMusicPlaylistViewModel singleton reference.
        /// </summary>
        public static void Rebind(Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicPlaylistViewModel value)
        {
            Kernel_MyMusicPlaylistViewModel._MyMusicPlaylistViewModel = value;
        }
    }
}
