/*
 * Lazily creates one InitiatePlaybackModel with its parameterless constructor, caches it as
 * IInitiatePlaybackModel, then assigns its dependencies from other Kernel_ getters. The field is
 * stored before any dependency is fetched, so a getter reached from here that asks for
 * IInitiatePlaybackModel again gets this same object rather than recursing.
 * Kernel_BackgroundPreviewModel obtains it this way. Clear and Rebind replace only the cached
 * field.
 */
using Nokia.Media.MusicClient.Models.InitiatePlayback;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A singleton instance of <see cref="Nokia.Media.MusicClient.Models.InitiatePlayback.InitiatePlaybackModel"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated Dependency Injection Code")]
    [CoverageExcludeAttribute]
    public static class Kernel_InitiatePlaybackModel
    {
        /// <summary>
        /// Null until the first Get or a Rebind; after that every caller shares this one object.
        /// </summary>
        private static IInitiatePlaybackModel _InitiatePlaybackModel = null;
        /// <summary>
        /// Gets the instance <see cref="Nokia.Media.MusicClient.Models.InitiatePlayback.InitiatePlaybackModel"/>.
        /// </summary>
        /// <param name="depth">The current call depth when constructing dependencies.</param>
        /// <returns>The instance <see cref="Nokia.Media.MusicClient.Models.InitiatePlayback.InitiatePlaybackModel"/>.</returns>
        public static Nokia.Media.MusicClient.Models.InitiatePlayback.IInitiatePlaybackModel Get(int depth = 0)
        {
            // Early out to avoid unnecessary locking
            if (null != _InitiatePlaybackModel)
            {
                // Lock-free fast path; a rebound value is returned without any dependency
                // assignment.
                return _InitiatePlaybackModel;
            }
            // Holds the concrete object this call creates, so the setters below act on it even if
            // the field is cleared or rebound meanwhile.
            Nokia.Media.MusicClient.Models.InitiatePlayback.InitiatePlaybackModel initiatePlaybackModel;
            // Locks on the Type object for IInitiatePlaybackModel, shared with any other code
            // locking that type.
            lock (typeof(Nokia.Media.MusicClient.Models.InitiatePlayback.IInitiatePlaybackModel))
            {
                // Re-check after acquiring the lock so that a thread which waited here reuses the
                // instance another thread created. It returns inside the lock and skips the
                // injection, so injection happens once per instance.
                if (null != _InitiatePlaybackModel)
                {
                    return _InitiatePlaybackModel;
                }
                // Parameterless construction, so nothing is resolved inside the lock and the field
                // is set immediately.
                initiatePlaybackModel = new Nokia.Media.MusicClient.Models.InitiatePlayback.InitiatePlaybackModel();
                _InitiatePlaybackModel = initiatePlaybackModel;
            }
            // Assignments run after the lock is released, one getter at a time, each with depth +
            // 1; a top-level call with depth 0 passes 1 to every getter. Until the last one
            // finishes, another thread's early return can see the object with later properties
            // still unset.
            initiatePlaybackModel.ApplicationDispatcher =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationDispatcherService.Get(depth + 1);
            initiatePlaybackModel.ArtistToImage =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_ArtistToImage.Get(depth + 1);
            initiatePlaybackModel.ClientLogger =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_MusicClientLogger.Get(depth + 1);
            initiatePlaybackModel.DeviceNetworkInformation =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_DeviceNetworkInformation.Get(depth + 1);
            initiatePlaybackModel.ExceptionLog =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_ExceptionLog.Get(depth + 1);
            initiatePlaybackModel.FeatureInjection =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_FeatureInjection.Get(depth + 1);
            initiatePlaybackModel.MediaLibrary =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_MediaLibrary.Get(depth + 1);
            // Comes from Kernel_MessageBox, whose shared provider is built with the resource
            // OK-button text.
            initiatePlaybackModel.MessageBox =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_MessageBox.Get(depth + 1);
            initiatePlaybackModel.MusicClientAnalytics =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_MusicClientAnalytics.Get(depth + 1);
            initiatePlaybackModel.MusicClientFactory =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_MusicClientFactory.Get(depth + 1);
            initiatePlaybackModel.Navigation =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_NavigationModel.Get(depth + 1);
            initiatePlaybackModel.NmuUserOperationFactory =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_NmuUserOperationFactory.Get(depth + 1);
            initiatePlaybackModel.PlayerModel =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_PlayerModel.Get(depth + 1);
            initiatePlaybackModel.RadioDataRepository =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_RadioDataRepository.Get(depth + 1);
            // Kernel_SignInManager resolves through Concrete_SignInManager, so this is the same
            // object that backs the other sign-in interfaces unless one of them was rebound.
            initiatePlaybackModel.SignInManager =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_SignInManager.Get(depth + 1);
            initiatePlaybackModel.OfflineRadio =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_OfflineRadio.Get(depth + 1);
            initiatePlaybackModel.ResponseErrorHandler =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_ResponseErrorHandler.Get(depth + 1);
            // Returns the field, not the local: if Clear ran during injection this returns null,
            // and after a Rebind it returns the rebound value.
            return _InitiatePlaybackModel;
        }
        /// <summary>
        /// Clears the singleton instance so that it will be recreated the next time it is requested.
        /// </summary>
        public static void Clear()
        {
            // The next Get builds a new model and repeats the full dependency assignment.
            _InitiatePlaybackModel = null;
        }
        /// <summary>
        /// Binds the singleton instance to a specified object.
        /// </summary>
        /// <param name="value">The object to bind to.</param>
        public static void Rebind(Nokia.Media.MusicClient.Models.InitiatePlayback.IInitiatePlaybackModel value)
        {
            // The bound value is returned as is; Get does not assign any dependencies to it.
            _InitiatePlaybackModel = value;
        }
    }
}
