/*
 * Lazily creates one shared MyMusicAlbumViewModel. It wires the view model to settings, playback,
 * media library, navigation, play history, restore and processor helpers, plus the common view
 * model services. The object is built and stored under a lock with a second null check, and all
 * property assignments run after the lock is released. Once stored, every Get returns it until
 * Clear empties the field or Rebind replaces it.
 */
#pragma warning disable 108
#pragma warning disable 162
#pragma warning disable CS0108
#pragma warning disable CS0109

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A helper class for managing instance of Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicAlbumViewModel.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_MyMusicAlbumViewModel 
    {
        private static global::Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicAlbumViewModel
            _MyMusicAlbumViewModel;

        /// <summary>
        /// Gets an instance of Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicAlbumViewModel.
        /// </summary>
        public static global::Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicAlbumViewModel Get(int depth = 0)
        {
            // This is the fast path: after the first build the lock is skipped entirely.
            if (_MyMusicAlbumViewModel != null)
            {
                return _MyMusicAlbumViewModel;
            }

            global::Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicAlbumViewModel result;
            // Locks on the view model class's Type object. Two first callers are serialised here,
            // and the re-check below lets only one of them build.
            lock (typeof(global::Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicAlbumViewModel))
            {
                if (_MyMusicAlbumViewModel != null)
                {
                    return _MyMusicAlbumViewModel;
                }

                result = new global::Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicAlbumViewModel();
                // Stored before any property is set, so the object is in the field while its
                // dependencies are still being fetched.
                _MyMusicAlbumViewModel = result;
            }

            // Eight album-specific properties are set first, then the ten common ones. Each helper
            // is asked with depth plus one, and depth is not read here.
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
            return _MyMusicAlbumViewModel;
        }

        /// <summary>
        /// Clears the instance of Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicAlbumViewModel.
        /// </summary>
        public static void Clear()
        {
            // Instances already handed out stay in use. The next Get builds and wires another.
            _MyMusicAlbumViewModel = null;
        }

        /// <summary>
        /// Rebinds the specified instance of Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicAlbumViewModel.
        /// </summary>
        /// <param name="value">An instance of Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicAlbumViewModel.</param>
        public static void Rebind(global::Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicAlbumViewModel value)
        {
            // A rebound object is returned as given, and none of the properties above are set on
            // it.
            _MyMusicAlbumViewModel = value;
        }
    }
}
