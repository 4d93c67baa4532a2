/*
 * Builds a new FavouriteButtonViewModel on every Get, passing the sign-in manager to its
 * constructor and setting the rest of its dependencies as properties taken from other Kernel_
 * helpers. Get, Clear and Rebind all write the static field, but Get never reads it. The field
 * only records the latest view model and has no effect on what Get returns.
 */
#pragma warning disable 108
#pragma warning disable 162
#pragma warning disable CS0108
#pragma warning disable CS0109

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A helper class for managing instance of Nokia.Media.MusicClient.ViewModels.Favourites.FavouriteButtonViewModel.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_FavouriteButtonViewModel 
    {
        private static global::Nokia.Media.MusicClient.ViewModels.Favourites.FavouriteButtonViewModel
            _FavouriteButtonViewModel;

        /// <summary>
        /// Gets an instance of Nokia.Media.MusicClient.ViewModels.Favourites.FavouriteButtonViewModel.
        /// </summary>
        public static global::Nokia.Media.MusicClient.ViewModels.Favourites.FavouriteButtonViewModel Get(int depth = 0)
        {
            // There is no cache check or lock, so each call constructs a separate view model and
            // callers never share one through this helper.
            var result = new global::Nokia.Media.MusicClient.ViewModels.Favourites.FavouriteButtonViewModel(Kernel_SignInManager.Get(depth + 1));
            // Stored before the properties are set, so the field already points at the new object
            // while it is being wired.
            _FavouriteButtonViewModel = result;
            // depth is not read here. Each dependency is asked with depth plus one, so Get()
            // passes 1 to every helper it calls.
            result.FeatureInjection = Kernel_FeatureInjection.Get(depth + 1);
            result.MusicClientAnalytics = Kernel_MusicClientAnalytics.Get(depth + 1);
            result.Navigation = Kernel_NavigationModel.Get(depth + 1);
            result.NotificationsEnabled = Kernel_NotificationsEnabledModel.Get(depth + 1);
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
            return _FavouriteButtonViewModel;
        }

        /// <summary>
        /// Clears the instance of Nokia.Media.MusicClient.ViewModels.Favourites.FavouriteButtonViewModel.
        /// </summary>
        public static void Clear()
        {
            _FavouriteButtonViewModel = null;
        }

        /// <summary>
        /// Rebinds the specified instance of Nokia.Media.MusicClient.ViewModels.Favourites.FavouriteButtonViewModel.
        /// </summary>
        /// <param name="value">An instance of Nokia.Media.MusicClient.ViewModels.Favourites.FavouriteButtonViewModel.</param>
        public static void Rebind(global::Nokia.Media.MusicClient.ViewModels.Favourites.FavouriteButtonViewModel value)
        {
            // The next Get overwrites this value, and Get never returns it.
            _FavouriteButtonViewModel = value;
        }
    }
}
