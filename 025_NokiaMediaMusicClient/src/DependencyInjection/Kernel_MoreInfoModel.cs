/*
 * Builds a new MoreInfoModel on every Get and wires it, through properties, to gig search
 * navigation, playback, radio, store and sign-in helpers and the common set of view model
 * services. Nothing is cached for Get. The static field only records the newest instance and is
 * overwritten by each call, by Clear and by Rebind.
 */
#pragma warning disable 108
#pragma warning disable 162
#pragma warning disable CS0108
#pragma warning disable CS0109

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A helper class for managing instance of Nokia.Media.MusicClient.ViewModels.MoreInfo.IMoreInfoModel.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_MoreInfoModel 
    {
        private static global::Nokia.Media.MusicClient.ViewModels.MoreInfo.IMoreInfoModel
            _MoreInfoModel;

        /// <summary>
        /// Gets an instance of Nokia.Media.MusicClient.ViewModels.MoreInfo.IMoreInfoModel.
        /// </summary>
        public static global::Nokia.Media.MusicClient.ViewModels.MoreInfo.IMoreInfoModel Get(int depth = 0)
        {
            // Built without a null check or lock, so each caller gets its own model. Only
            // dependencies that their own helpers cache are shared.
            var result = new global::Nokia.Media.MusicClient.ViewModels.MoreInfo.MoreInfoModel();
            // The field is set before wiring, so it points at the new model while its dependencies
            // are being fetched.
            _MoreInfoModel = result;
            // Eleven model-specific properties come first, then the ten common ones. Each is set
            // by calling another helper's Get with depth plus one, and depth itself is not read.
            result.GigSearchNavigation = Kernel_GigFinderSearchNavigation.Get(depth + 1);
            result.InitiatePlaybackModel = Kernel_InitiatePlaybackModel.Get(depth + 1);
            result.StoreSettings = Kernel_StoreSettings.Get(depth + 1);
            result.OfflineRadio = Kernel_OfflineRadio.Get(depth + 1);
            result.PlayerModel = Kernel_PlayerModel.Get(depth + 1);
            result.RadioContextFactory = Kernel_RadioContextFactory.Get(depth + 1);
            result.RadioDataRepository = Kernel_RadioDataRepository.Get(depth + 1);
            result.RadioEnabled = Kernel_RadioEnabled.Get(depth + 1);
            result.RadioTileModel = Kernel_RadioTileModel.Get(depth + 1);
            result.SignInManager = Kernel_SignInManager.Get(depth + 1);
            result.StoreArtistNavigation = Kernel_StoreArtistNavigationModel.Get(depth + 1);
            // From here the assignments match those of the other view model helpers, ending with
            // the dispatcher.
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
            return _MoreInfoModel;
        }

        /// <summary>
        /// Clears the instance of Nokia.Media.MusicClient.ViewModels.MoreInfo.IMoreInfoModel.
        /// </summary>
        public static void Clear()
        {
            _MoreInfoModel = null;
        }

        /// <summary>
        /// Rebinds the specified instance of Nokia.Media.MusicClient.ViewModels.MoreInfo.IMoreInfoModel.
        /// </summary>
        /// <param name="value">An instance of Nokia.Media.MusicClient.ViewModels.MoreInfo.IMoreInfoModel.</param>
        public static void Rebind(global::Nokia.Media.MusicClient.ViewModels.MoreInfo.IMoreInfoModel value)
        {
            // Get never returns a rebound model, because it builds a new one on every call.
            _MoreInfoModel = value;
        }
    }
}
