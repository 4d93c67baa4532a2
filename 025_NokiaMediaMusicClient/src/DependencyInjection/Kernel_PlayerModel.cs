using Nokia.Media.MusicClient.Models.Radio.Player;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Designed to hold an instance of the kernel-level singleton for
    /// <see cref="IPlayerModel"/>
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_PlayerModel
    {
        /// <summary>
        /// Holds the member that will hold the instance of IPlayerModel
        /// </summary>
        private static IPlayerModel _PlayerModel;

        /// <summary>
        /// Nested getter for IPlayerModel.
        /// </summary>
        /// <param name="depth">Depth of nesting injections</param>
        /// <returns>Returns an instance of type IPlayerModel</returns>
        public static IPlayerModel Get(int depth = 0)
        {
            if (_PlayerModel != null) return _PlayerModel;
            PlayerModel t;
            lock (typeof(IPlayerModel))
            {
                // This check under the lock ensures that racing first calls do not build two
                // player models.
                if (_PlayerModel != null) return _PlayerModel;
                // All seventeen constructor dependencies are resolved inside the lock, before
                // publishing. A dependency whose construction asks for the player model would
                // re-enter this Get on the same thread before the field is set.
                t = new PlayerModel(Kernel_BackgroundAudioPlayer.Get(depth + 1), Kernel_RadioDataRepository.Get(depth + 1), Kernel_ApplicationCulture.Get(depth + 1), Kernel_ApplicationState.Get(depth + 1), Kernel_UserEntitlements.Get(depth + 1), Kernel_Serialiser.Get(depth + 1), Kernel_LocalPlaylistManager.Get(depth + 1), Kernel_ZMedia.Get(depth + 1), Kernel_AudioQualityManager.Get(depth + 1), Kernel_PlaylistProviderFactory.Get(depth + 1), Kernel_FMRadioProxy.Get(depth + 1), Kernel_MusicClientLogger.Get(depth + 1), Kernel_PlayerEventsManager.Get(depth + 1), Kernel_ExceptionLog.Get(depth + 1), Kernel_SignInManager.Get(depth + 1), Kernel_MusicClientAnalytics.Get(depth + 1), Kernel_History.Get(depth + 1));
                
                _PlayerModel = t;
            }
            // These services are injected after publishing. Kernel_OfflineRadio takes this model
            // as a constructor argument, and a caller may see these properties still unset while
            // this method finishes.
            t.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);
            t.CommonDataContext = Kernel_CommonDataContext.Get(depth + 1);
            t.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
            t.MessageBox = Kernel_MessageBox.Get(depth + 1);
            t.Navigation = Kernel_NavigationModel.Get(depth + 1);
            t.PremiumConcurrencyManager = Kernel_PremiumConcurrencyManager.Get(depth + 1);
            t.RadioDataCharges = Kernel_RadioDataChargesWarningModel.Get(depth + 1);
            t.RestoreModel = Kernel_RestoreModel.Get(depth + 1);
            t.StoreSettings = Kernel_StoreSettings.Get(depth + 1);

            return _PlayerModel;
        }

        public static void Clear()
        {
            // Clearing drops only this cache. OfflineRadioModel and other holders that already
            // hold the model keep the old one.
            _PlayerModel = null;
        }
        
        /// <summary>
        /// Sets the underlying IPlayerModel member. This disables further automatic detection of the type.
        /// </summary>
        /// <param name="value">Value of he new type</param>
        public static void Rebind(IPlayerModel value)
        {
            _PlayerModel = value;
		}
	}
}
