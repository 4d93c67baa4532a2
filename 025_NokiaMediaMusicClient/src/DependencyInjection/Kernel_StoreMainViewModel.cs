/*
 * Lazily creates a StoreMainViewModel and caches it, checking the field once without a lock and
 * once more under it before constructing. Outside the lock it sets store settings and the shared
 * application services, each fetched from another kernel's Get with depth + 1. Clear drops the
 * cache so the next Get builds anew, and Rebind installs an instance that Get returns as is.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.ViewModels.Store;
    
    [CoverageExclude]
    public static class Kernel_StoreMainViewModel
    {
        private static Nokia.Media.MusicClient.ViewModels.Store.StoreMainViewModel _StoreMainViewModel;
        
        /// <summary>
        /// Gets an object of type StoreMainViewModel.
        /// </summary>
        public static Nokia.Media.MusicClient.ViewModels.Store.StoreMainViewModel Get(int depth = 0)
        {
            if ((Kernel_StoreMainViewModel._StoreMainViewModel != null))
            {
                return Kernel_StoreMainViewModel._StoreMainViewModel;
            }
            
            Nokia.Media.MusicClient.ViewModels.Store.StoreMainViewModel value;
            lock (typeof(Nokia.Media.MusicClient.ViewModels.Store.StoreMainViewModel))
            {
                // Second check under the lock: a thread that waited finds the instance another
                // thread stored and returns it.
                if ((Kernel_StoreMainViewModel._StoreMainViewModel != null))
                {
                    return Kernel_StoreMainViewModel._StoreMainViewModel;
                }
                value = new Nokia.Media.MusicClient.ViewModels.Store.StoreMainViewModel();
                // Stored before the properties are set, so a nested Get that reaches this class
                // during wiring returns this instance.
                Kernel_StoreMainViewModel._StoreMainViewModel = value;
            }
            ;
            value.StoreSettings = Kernel_StoreSettings.Get(depth + 1);
            value.ApplicationCulture = Kernel_ApplicationCulture.Get(depth + 1);
            value.ApplicationScopeProgressIndicator = Kernel_ApplicationScopeProgressIndicator.Get(depth + 1);
            value.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
            value.ExceptionLog = Kernel_ExceptionLog.Get(depth + 1);
            value.MessageBox = Kernel_MessageBox.Get(depth + 1);
            value.MusicApiFactory = Kernel_MusicClientFactory.Get(depth + 1);
            value.Navigation = Kernel_NavigationModel.Get(depth + 1);
            value.ResponseErrorHandler = Kernel_ResponseErrorHandler.Get(depth + 1);
            value.ErrorAlerter = Kernel_ErrorAlerter.Get(depth + 1);
            value.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);
            return Kernel_StoreMainViewModel._StoreMainViewModel;
        }

        /// <summary>
        /// Clears the StoreMainViewModel singleton references.
        /// </summary>
        public static void Clear()
        {
            Kernel_StoreMainViewModel._StoreMainViewModel = null;
        }
        
        /// <summary>
        /// Sets the StoreMainViewModel singleton reference.
        /// </summary>
        public static void Rebind(Nokia.Media.MusicClient.ViewModels.Store.StoreMainViewModel value)
        {
            // Get returns this value on its later calls without setting its properties; null makes
            // the next Get build a new instance.
            Kernel_StoreMainViewModel._StoreMainViewModel = value;
        }
    }
}
