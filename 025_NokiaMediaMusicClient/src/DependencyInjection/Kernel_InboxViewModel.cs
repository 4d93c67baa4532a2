/*
 * Lazily creates one shared InboxViewModel and wires twenty-one dependencies into it through
 * properties, each taken from another Kernel_ helper's Get. Construction and storing happen under
 * a lock with a second null check, and the property assignments follow after the lock is released.
 * Clear lets the next Get build and wire a fresh view model. Rebind installs a given one, which
 * later Gets return without wiring.
 */
#pragma warning disable 108
#pragma warning disable 162
#pragma warning disable CS0108
#pragma warning disable CS0109

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A helper class for managing instance of Nokia.Media.MusicClient.ViewModels.Inbox.InboxViewModel.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_InboxViewModel 
    {
        private static global::Nokia.Media.MusicClient.ViewModels.Inbox.InboxViewModel
            _InboxViewModel;

        /// <summary>
        /// Gets an instance of Nokia.Media.MusicClient.ViewModels.Inbox.InboxViewModel.
        /// </summary>
        public static global::Nokia.Media.MusicClient.ViewModels.Inbox.InboxViewModel Get(int depth = 0)
        {
            if (_InboxViewModel != null)
            {
                return _InboxViewModel;
            }

            // Declared before the lock so the same object can be wired after the lock is left.
            global::Nokia.Media.MusicClient.ViewModels.Inbox.InboxViewModel result;
            lock (typeof(global::Nokia.Media.MusicClient.ViewModels.Inbox.InboxViewModel))
            {
                // A caller that waited for the lock returns the object the first caller stored
                // instead of building a second.
                if (_InboxViewModel != null)
                {
                    return _InboxViewModel;
                }

                result = new global::Nokia.Media.MusicClient.ViewModels.Inbox.InboxViewModel();
                _InboxViewModel = result;
            }

            // The field is already set here, so any helper whose Get leads back to this one
            // receives this inbox view model instead of starting another build. The result model
            // comes from a cached helper, so it is the same object the artist selector view models
            // receive.
            result.ArtistSelectorResultModel = Kernel_ArtistSelectorResultModel.Get(depth + 1);
            // depth is not read here. Called as Get(), every helper below receives 1, and helpers
            // such as Kernel_LiveTileNotificationPromptSettings then ask their own dependencies
            // with 2.
            result.ClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
            result.DeeplinkSupport = Kernel_DeeplinkSupport.Get(depth + 1);
            result.FeatureInjection = Kernel_FeatureInjection.Get(depth + 1);
            result.LiveTileManager = Kernel_LiveTileManager.Get(depth + 1);
            // Kernel_LiveTileNotificationPromptSettings.Get is cached, so the inbox and every
            // LiveTileNotificationViewModel share one prompt settings object.
            result.LiveTileNotificationPromptSettings = Kernel_LiveTileNotificationPromptSettings.Get(depth + 1);
            result.MusicClientAnalytics = Kernel_MusicClientAnalytics.Get(depth + 1);
            result.PhoneTasks = Kernel_PhoneTasks.Get(depth + 1);
            result.Serialiser = Kernel_Serialiser.Get(depth + 1);
            result.SignInManager = Kernel_SignInManager.Get(depth + 1);
            result.StoreTileModel = Kernel_StoreTileModel.Get(depth + 1);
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
            return _InboxViewModel;
        }

        /// <summary>
        /// Clears the instance of Nokia.Media.MusicClient.ViewModels.Inbox.InboxViewModel.
        /// </summary>
        public static void Clear()
        {
            _InboxViewModel = null;
        }

        /// <summary>
        /// Rebinds the specified instance of Nokia.Media.MusicClient.ViewModels.Inbox.InboxViewModel.
        /// </summary>
        /// <param name="value">An instance of Nokia.Media.MusicClient.ViewModels.Inbox.InboxViewModel.</param>
        public static void Rebind(global::Nokia.Media.MusicClient.ViewModels.Inbox.InboxViewModel value)
        {
            _InboxViewModel = value;
        }
    }
}
