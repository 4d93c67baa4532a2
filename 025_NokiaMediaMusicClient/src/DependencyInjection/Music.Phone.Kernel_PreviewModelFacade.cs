using Nokia.Media.MusicClient.Models.Preview;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A singleton instance of <see cref="Nokia.Media.MusicClient.Models.Preview.PreviewModelFacade"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated Dependency Injection Code")]
    [CoverageExcludeAttribute]
    public static class Kernel_PreviewModelFacade
    {
        /// <summary>
        /// Shared facade. It is null until first requested and after Clear.
        /// </summary>
        private static IPreviewModelFacade _PreviewModelFacade = null;
        /// <summary>
        /// Gets the instance <see cref="Nokia.Media.MusicClient.Models.Preview.PreviewModelFacade"/>.
        /// </summary>
        /// <param name="depth">The current call depth when constructing dependencies.</param>
        /// <returns>The instance <see cref="Nokia.Media.MusicClient.Models.Preview.PreviewModelFacade"/>.</returns>
        public static Nokia.Media.MusicClient.Models.Preview.IPreviewModelFacade Get(int depth = 0)
        {
            // Early out to avoid unnecessary locking
            if (null != _PreviewModelFacade)
            {
                return _PreviewModelFacade;
            }
            Nokia.Media.MusicClient.Models.Preview.PreviewModelFacade previewModelFacade;
            // Checked again under the lock, because another thread may have created the instance
            // in the meantime.
            lock (typeof(Nokia.Media.MusicClient.Models.Preview.IPreviewModelFacade))
            {
                if (null != _PreviewModelFacade)
                {
                    return _PreviewModelFacade;
                }
                previewModelFacade = new Nokia.Media.MusicClient.Models.Preview.PreviewModelFacade();
                // Published before wiring, so the models resolved below can refer back to this
                // same facade.
                _PreviewModelFacade = previewModelFacade;
            }
            // The background and foreground preview models are built at this point if they do not
            // exist yet, outside this kernel's lock.
            previewModelFacade.BackgroundPreviewModel =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_BackgroundPreviewModel.Get(depth + 1);
            previewModelFacade.DeviceEntitlements =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_DeviceEntitlements.Get(depth + 1);
            previewModelFacade.ForegroundPreviewModel =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_ForegroundPreviewModel.Get(depth + 1);
            previewModelFacade.SignInManager =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_SignInManager.Get(depth + 1);
            previewModelFacade.StoreSettings =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_StoreSettings.Get(depth + 1);
            previewModelFacade.ApplicationDispatcher =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationDispatcherService.Get(depth + 1);
            return _PreviewModelFacade;
        }
        /// <summary>
        /// Clears the singleton instance so that it will be recreated the next time it is requested.
        /// </summary>
        public static void Clear()
        {
            // Clearing the facade does not reset the preview models it was wired with.
            _PreviewModelFacade = null;
        }
        /// <summary>
        /// Binds the singleton instance to a specified object.
        /// </summary>
        /// <param name="value">The object to bind to.</param>
        public static void Rebind(Nokia.Media.MusicClient.Models.Preview.IPreviewModelFacade value)
        {
            _PreviewModelFacade = value;
        }
    }
}
