using Nokia.Media.MusicClient.Models.Preview;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A singleton instance of <see cref="Nokia.Media.MusicClient.Models.Preview.BackgroundPreviewModel"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated Dependency Injection Code")]
    [CoverageExcludeAttribute]
    public static class Kernel_BackgroundPreviewModel
    {
        /// <summary>
        /// Shared background preview model. It is null until first requested and after Clear.
        /// </summary>
        private static IBackgroundPreviewModel _BackgroundPreviewModel = null;
        /// <summary>
        /// Gets the instance <see cref="Nokia.Media.MusicClient.Models.Preview.BackgroundPreviewModel"/>.
        /// </summary>
        /// <param name="depth">The current call depth when constructing dependencies.</param>
        /// <returns>The instance <see cref="Nokia.Media.MusicClient.Models.Preview.BackgroundPreviewModel"/>.</returns>
        public static Nokia.Media.MusicClient.Models.Preview.IBackgroundPreviewModel Get(int depth = 0)
        {
            // Early out to avoid unnecessary locking
            if (null != _BackgroundPreviewModel)
            {
                return _BackgroundPreviewModel;
            }
            Nokia.Media.MusicClient.Models.Preview.BackgroundPreviewModel backgroundPreviewModel;
            // Checked again under the lock, because another thread may have created the instance
            // in the meantime.
            lock (typeof(Nokia.Media.MusicClient.Models.Preview.IBackgroundPreviewModel))
            {
                if (null != _BackgroundPreviewModel)
                {
                    return _BackgroundPreviewModel;
                }
                backgroundPreviewModel = new Nokia.Media.MusicClient.Models.Preview.BackgroundPreviewModel();
                // Stored before wiring. The playback model resolved next has a chain of
                // dependencies, and any cycle back here ends at this object.
                _BackgroundPreviewModel = backgroundPreviewModel;
            }
            // Each dependency receives depth + 1, so the nesting level grows along the resolution
            // chain.
            backgroundPreviewModel.InitiatePlaybackModel =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_InitiatePlaybackModel.Get(depth + 1);
            backgroundPreviewModel.NowPlaying =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_NowPlayingModel.Get(depth + 1);
            backgroundPreviewModel.PlayerModel =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_PlayerModel.Get(depth + 1);
            backgroundPreviewModel.StoreSettings =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_StoreSettings.Get(depth + 1);
            backgroundPreviewModel.RadioContextFactory =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_RadioContextFactory.Get(depth + 1);
            backgroundPreviewModel.ApplicationDispatcher =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationDispatcherService.Get(depth + 1);
            // The field is returned, so a concurrent Rebind decides the result.
            return _BackgroundPreviewModel;
        }
        /// <summary>
        /// Clears the singleton instance so that it will be recreated the next time it is requested.
        /// </summary>
        public static void Clear()
        {
            // Resets only this cache. The facade and other holders keep the old instance.
            _BackgroundPreviewModel = null;
        }
        /// <summary>
        /// Binds the singleton instance to a specified object.
        /// </summary>
        /// <param name="value">The object to bind to.</param>
        public static void Rebind(Nokia.Media.MusicClient.Models.Preview.IBackgroundPreviewModel value)
        {
            _BackgroundPreviewModel = value;
        }
    }
}
