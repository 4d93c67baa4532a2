using Nokia.Media.MusicClient.Models.Preview;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A singleton instance of <see cref="Nokia.Media.MusicClient.Models.Preview.ForegroundPreviewModel"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated Dependency Injection Code")]
    [CoverageExcludeAttribute]
    public static class Kernel_ForegroundPreviewModel
    {
        /// <summary>
        /// Shared preview model. It is null until the first Get call and after Clear.
        /// </summary>
        private static IForegroundPreviewModel _ForegroundPreviewModel = null;
        /// <summary>
        /// Gets the instance <see cref="Nokia.Media.MusicClient.Models.Preview.ForegroundPreviewModel"/>.
        /// </summary>
        /// <param name="depth">The current call depth when constructing dependencies.</param>
        /// <returns>The instance <see cref="Nokia.Media.MusicClient.Models.Preview.ForegroundPreviewModel"/>.</returns>
        public static Nokia.Media.MusicClient.Models.Preview.IForegroundPreviewModel Get(int depth = 0)
        {
            // Early out to avoid unnecessary locking
            if (null != _ForegroundPreviewModel)
            {
                return _ForegroundPreviewModel;
            }
            Nokia.Media.MusicClient.Models.Preview.ForegroundPreviewModel foregroundPreviewModel;
            // Checked again under the lock, because another thread may have created the instance
            // in the meantime.
            lock (typeof(Nokia.Media.MusicClient.Models.Preview.IForegroundPreviewModel))
            {
                if (null != _ForegroundPreviewModel)
                {
                    return _ForegroundPreviewModel;
                }
                foregroundPreviewModel = new Nokia.Media.MusicClient.Models.Preview.ForegroundPreviewModel();
                // Published before wiring, so any dependency that resolves this model again
                // receives this same object.
                _ForegroundPreviewModel = foregroundPreviewModel;
            }
            // Assigned outside the lock. Concurrent callers may see these properties still unset
            // until this sequence finishes.
            foregroundPreviewModel.MusicClientFactory =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_MusicClientFactory.Get(depth + 1);
            foregroundPreviewModel.PlayerModel =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_PlayerModel.Get(depth + 1);
            foregroundPreviewModel.StoreSettings =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_StoreSettings.Get(depth + 1);
            foregroundPreviewModel.ApplicationDispatcher =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationDispatcherService.Get(depth + 1);
            return _ForegroundPreviewModel;
        }
        /// <summary>
        /// Clears the singleton instance so that it will be recreated the next time it is requested.
        /// </summary>
        public static void Clear()
        {
            // Only this cache is reset. Holders of the old instance keep it.
            _ForegroundPreviewModel = null;
        }
        /// <summary>
        /// Binds the singleton instance to a specified object.
        /// </summary>
        /// <param name="value">The object to bind to.</param>
        public static void Rebind(Nokia.Media.MusicClient.Models.Preview.IForegroundPreviewModel value)
        {
            _ForegroundPreviewModel = value;
        }
    }
}
