/*
 * Builds an ArtistSelectorViewModel and fills its dependencies by property assignment, taking each
 * from another Kernel_ helper's Get. Unlike the cached helpers, Get never reads the static field,
 * so every call returns a new view model. The field only remembers the latest one. Clear and
 * Rebind write that field but do not change what the next Get returns.
 */
#pragma warning disable 108
#pragma warning disable 162
#pragma warning disable CS0108
#pragma warning disable CS0109

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A helper class for managing instance of Nokia.Media.MusicClient.ViewModels.Inbox.ArtistSelectorViewModel.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_ArtistSelectorViewModel 
    {
        private static global::Nokia.Media.MusicClient.ViewModels.Inbox.ArtistSelectorViewModel
            _ArtistSelectorViewModel;

        /// <summary>
        /// Gets an instance of Nokia.Media.MusicClient.ViewModels.Inbox.ArtistSelectorViewModel.
        /// </summary>
        public static global::Nokia.Media.MusicClient.ViewModels.Inbox.ArtistSelectorViewModel Get(int depth = 0)
        {
            // There is no null check or lock here, so each call constructs a fresh view model.
            var result = new global::Nokia.Media.MusicClient.ViewModels.Inbox.ArtistSelectorViewModel();
            _ArtistSelectorViewModel = result;
            // Kernel_ArtistSelectorResultModel.Get caches its instance. Every view model built
            // here therefore shares one result model with the inbox view model until that helper
            // is cleared or rebound.
            result.ArtistSelectorResultModel = Kernel_ArtistSelectorResultModel.Get(depth + 1);
            // depth is never read in this method. It is only passed on one higher, so a call made
            // with 0 reaches each dependency with 1.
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
            return _ArtistSelectorViewModel;
        }

        /// <summary>
        /// Clears the instance of Nokia.Media.MusicClient.ViewModels.Inbox.ArtistSelectorViewModel.
        /// </summary>
        public static void Clear()
        {
            _ArtistSelectorViewModel = null;
        }

        /// <summary>
        /// Rebinds the specified instance of Nokia.Media.MusicClient.ViewModels.Inbox.ArtistSelectorViewModel.
        /// </summary>
        /// <param name="value">An instance of Nokia.Media.MusicClient.ViewModels.Inbox.ArtistSelectorViewModel.</param>
        public static void Rebind(global::Nokia.Media.MusicClient.ViewModels.Inbox.ArtistSelectorViewModel value)
        {
            _ArtistSelectorViewModel = value;
        }
    }
}
