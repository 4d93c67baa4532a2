/*
 * Lazily creates one shared ArtistTweetsListViewModel, giving it two dependencies through the
 * constructor and the rest through properties. Get builds the object under a lock and stores it in
 * the static field. Only then, outside the lock, does it fill the properties from other Kernel_
 * helpers. Clear empties the field so the next Get builds and wires again, and Rebind installs an
 * object that later Gets return unchanged.
 */
#pragma warning disable 108
#pragma warning disable 162
#pragma warning disable CS0108
#pragma warning disable CS0109

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A helper class for managing instance of Nokia.Media.MusicClient.ViewModels.Store.ArtistTweetsListViewModel.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_ArtistTweetsListViewModel 
    {
        private static global::Nokia.Media.MusicClient.ViewModels.Store.ArtistTweetsListViewModel
            _ArtistTweetsListViewModel;

        /// <summary>
        /// Gets an instance of Nokia.Media.MusicClient.ViewModels.Store.ArtistTweetsListViewModel.
        /// </summary>
        public static global::Nokia.Media.MusicClient.ViewModels.Store.ArtistTweetsListViewModel Get(int depth = 0)
        {
            if (_ArtistTweetsListViewModel != null)
            {
                return _ArtistTweetsListViewModel;
            }

            // Declared outside the lock so the property assignments below can run after the lock
            // is released.
            global::Nokia.Media.MusicClient.ViewModels.Store.ArtistTweetsListViewModel result;
            lock (typeof(global::Nokia.Media.MusicClient.ViewModels.Store.ArtistTweetsListViewModel))
            {
                // Re-checked under the lock, so a thread that waited returns the instance stored
                // by the first one instead of building a second.
                if (_ArtistTweetsListViewModel != null)
                {
                    return _ArtistTweetsListViewModel;
                }

                result = new global::Nokia.Media.MusicClient.ViewModels.Store.ArtistTweetsListViewModel(Kernel_MusicClientFactory.Get(depth + 1), Kernel_PhoneTasks.Get(depth + 1));
                _ArtistTweetsListViewModel = result;
            }

            // The field is already set when these run. A dependency whose Get leads back to this
            // helper therefore receives this same object instead of starting another build.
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
            return _ArtistTweetsListViewModel;
        }

        /// <summary>
        /// Clears the instance of Nokia.Media.MusicClient.ViewModels.Store.ArtistTweetsListViewModel.
        /// </summary>
        public static void Clear()
        {
            // Holders of the old instance keep it. The next Get builds and wires a new one.
            _ArtistTweetsListViewModel = null;
        }

        /// <summary>
        /// Rebinds the specified instance of Nokia.Media.MusicClient.ViewModels.Store.ArtistTweetsListViewModel.
        /// </summary>
        /// <param name="value">An instance of Nokia.Media.MusicClient.ViewModels.Store.ArtistTweetsListViewModel.</param>
        public static void Rebind(global::Nokia.Media.MusicClient.ViewModels.Store.ArtistTweetsListViewModel value)
        {
            _ArtistTweetsListViewModel = value;
        }
    }
}
