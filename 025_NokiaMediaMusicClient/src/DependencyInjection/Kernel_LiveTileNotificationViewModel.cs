/*
 * Builds a new LiveTileNotificationViewModel on each Get and fills its properties from other
 * Kernel_ helpers, starting with the shared prompt settings. Get does not read the static field
 * before building, so repeated calls give separate view models. The field keeps only the newest
 * one, for Clear and Rebind to overwrite.
 */
#pragma warning disable 108
#pragma warning disable 162
#pragma warning disable CS0108
#pragma warning disable CS0109

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A helper class for managing instance of Nokia.Media.MusicClient.ViewModels.Notifications.LiveTileNotificationViewModel.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_LiveTileNotificationViewModel 
    {
        private static global::Nokia.Media.MusicClient.ViewModels.Notifications.LiveTileNotificationViewModel
            _LiveTileNotificationViewModel;

        /// <summary>
        /// Gets an instance of Nokia.Media.MusicClient.ViewModels.Notifications.LiveTileNotificationViewModel.
        /// </summary>
        public static global::Nokia.Media.MusicClient.ViewModels.Notifications.LiveTileNotificationViewModel Get(int depth = 0)
        {
            // There is no cache check or lock, so two calls, whether on one thread or several,
            // give two distinct view models.
            var result = new global::Nokia.Media.MusicClient.ViewModels.Notifications.LiveTileNotificationViewModel();
            _LiveTileNotificationViewModel = result;
            // Kernel_LiveTileNotificationPromptSettings.Get returns its cached object, so every
            // view model built here shares one settings instance with the inbox view model.
            result.LiveTileNotificationPromptSettings = Kernel_LiveTileNotificationPromptSettings.Get(depth + 1);
            // These ten assignments are the same ten that the other view model helpers here set.
            // depth is only passed on, one higher.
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
            return _LiveTileNotificationViewModel;
        }

        /// <summary>
        /// Clears the instance of Nokia.Media.MusicClient.ViewModels.Notifications.LiveTileNotificationViewModel.
        /// </summary>
        public static void Clear()
        {
            _LiveTileNotificationViewModel = null;
        }

        /// <summary>
        /// Rebinds the specified instance of Nokia.Media.MusicClient.ViewModels.Notifications.LiveTileNotificationViewModel.
        /// </summary>
        /// <param name="value">An instance of Nokia.Media.MusicClient.ViewModels.Notifications.LiveTileNotificationViewModel.</param>
        public static void Rebind(global::Nokia.Media.MusicClient.ViewModels.Notifications.LiveTileNotificationViewModel value)
        {
            // Get ignores this value, and the next call replaces it with a new view model.
            _LiveTileNotificationViewModel = value;
        }
    }
}
