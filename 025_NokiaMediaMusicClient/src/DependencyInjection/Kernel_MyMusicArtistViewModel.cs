namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.ViewModels.MyMusic;
    
    /// <summary>
    /// Get builds and wires a MyMusicArtistViewModel once and keeps it in the field for later calls.
    /// </summary>
    [CoverageExclude]
    public static class Kernel_MyMusicArtistViewModel
    {
        private static Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicArtistViewModel _MyMusicArtistViewModel;
        
        private static readonly object _syncRoot = new object();
        
        /// <summary>
        /// Gets an object of type MyMusicArtistViewModel.
        /// </summary>
        public static Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicArtistViewModel Get(int depth = 0)
        {
            lock (Kernel_MyMusicArtistViewModel._syncRoot)
            {
            // The cached instance is returned when one exists.
            if (Kernel_MyMusicArtistViewModel._MyMusicArtistViewModel != null)
            {
                return Kernel_MyMusicArtistViewModel._MyMusicArtistViewModel;
            }
            Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicArtistViewModel result = new Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicArtistViewModel();
            // The field is assigned before the properties are set.
            Kernel_MyMusicArtistViewModel._MyMusicArtistViewModel = result;
            // Every property is set on the new instance.
            result.ArtistToImageUrl = Kernel_ArtistToImage.Get(depth + 1);
            result.MoreInfo = Kernel_MoreInfoModel.Get(depth + 1);
            result.ApplicationSettings = Kernel_ApplicationSettings.Get(depth + 1);
            result.InitiatePlaybackModel = Kernel_InitiatePlaybackModel.Get(depth + 1);
            result.MediaLibrary = Kernel_MediaLibrary.Get(depth + 1);
            result.MediaNavigation = Kernel_MediaNavigation.Get(depth + 1);
            result.PlayHistory = Kernel_PlayHistoryModel.Get(depth + 1);
            result.PlayerModel = Kernel_PlayerModel.Get(depth + 1);
            result.RestoreModel = Kernel_RestoreModel.Get(depth + 1);
            result.ZuneProcessor = Kernel_Processor.Get(depth + 1);
            result.ApplicationCulture = Kernel_ApplicationCulture.Get(depth + 1);
            result.ApplicationScopeProgressIndicator = Kernel_ApplicationScopeProgressIndicator.Get(depth + 1);
            result.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
            result.ExceptionLog = Kernel_ExceptionLog.Get(depth + 1);
            result.MessageBox = Kernel_MessageBox.Get(depth + 1);
            result.MusicApiFactory = Kernel_MusicClientFactory.Get(depth + 1);
            result.Navigation = Kernel_NavigationModel.Get(depth + 1);
            result.ResponseErrorHandler = Kernel_ResponseErrorHandler.Get(depth + 1);
            result.ErrorAlerter = Kernel_ErrorAlerter.Get(depth + 1);
            result.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);
            return Kernel_MyMusicArtistViewModel._MyMusicArtistViewModel;
            }
        }
        
        /// <summary>
        /// Clears the MyMusicArtistViewModel singleton references.
        /// </summary>
        public static void Clear()
        {
            // This drops the cached instance, so the next call to Get builds a new one.
            Kernel_MyMusicArtistViewModel._MyMusicArtistViewModel = null;
        }
        
        /// <summary>
        /// Sets the MyMusicArtistViewModel singleton reference.
        /// </summary>
        public static void Rebind(Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicArtistViewModel value)
        {
            // Get returns this value on its next call.
            Kernel_MyMusicArtistViewModel._MyMusicArtistViewModel = value;
        }
    }
}
