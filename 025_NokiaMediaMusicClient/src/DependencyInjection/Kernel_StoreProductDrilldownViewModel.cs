
/*
 * Builds a StoreProductDrilldownViewModel on every Get call, passing a music client factory to its
 * constructor. It then sets logging, purchase, download, media, preview, search, store, sign-in,
 * feature and user operation services along with the common view model services. There is no
 * caching check or lock: each call constructs a new object, overwrites the static field with it
 * and wires it fully before returning. Clear and Rebind change only the field, and Get never reads
 * it to decide anything, so they do not affect what Get returns.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.Store;
    
    
    /// <summary>
    /// Provides a factory method for creating instances of StoreProductDrilldownViewModel
    /// </summary>
    [CoverageExclude]
    public static class Kernel_StoreProductDrilldownViewModel
    {
        
        /// <summary>
        /// Holds the most recently built or rebound instance; Get writes it but never tests it.
        /// </summary>
        private static StoreProductDrilldownViewModel _StoreProductDrilldownViewModel;
        
        /// <summary>
        /// Creates and initializes a new instance of the <see cref="StoreProductDrilldownViewModel"/> class.
        /// </summary>
        /// <returns>A new and fully initialized instance of type <see cref="StoreProductDrilldownViewModel"/>.</returns>
        public static StoreProductDrilldownViewModel Get(int depth = 0)
        {
            // Runs on every call, so two successive Get calls on one thread yield two distinct
            // view models, each fully wired.
            _StoreProductDrilldownViewModel = new ViewModels.Store.StoreProductDrilldownViewModel(Kernel_MusicClientFactory.Get(depth + 1));
            // Twenty-five property assignments follow the constructor, each passing depth + 1, so
            // a top-level Get(0) hands 1 to every dependency.
            _StoreProductDrilldownViewModel.ClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
            _StoreProductDrilldownViewModel.ConfirmPurchaseMessageBox = Kernel_ConfirmPurchaseMessageBox.Get(depth + 1);
            _StoreProductDrilldownViewModel.DownloadPipeline = Kernel_DownloadPipeline.Get(depth + 1);
            _StoreProductDrilldownViewModel.MediaLibrary = Kernel_MediaLibrary.Get(depth + 1);
            _StoreProductDrilldownViewModel.MediaNavigation = Kernel_MediaNavigation.Get(depth + 1);
            _StoreProductDrilldownViewModel.MusicClientAnalytics = Kernel_MusicClientAnalytics.Get(depth + 1);
            _StoreProductDrilldownViewModel.PreviewModelFacade = Kernel_PreviewModelFacade.Get(depth + 1);
            _StoreProductDrilldownViewModel.ProductPurchaseModel = Kernel_ProductPurchaseModel.Get(depth + 1);
            _StoreProductDrilldownViewModel.SearchNavigation = Kernel_SearchNavigation.Get(depth + 1);
            _StoreProductDrilldownViewModel.ShouldShowStoreModel = Kernel_ShouldShowStoreModel.Get(depth + 1);
            _StoreProductDrilldownViewModel.SignInManager = Kernel_SignInManager.Get(depth + 1);
            _StoreProductDrilldownViewModel.StoreSettings = Kernel_StoreSettings.Get(depth + 1);
            _StoreProductDrilldownViewModel.FeatureInjection = Kernel_FeatureInjection.Get(depth + 1);
            _StoreProductDrilldownViewModel.NmuUserOperationFactory = Kernel_NmuUserOperationFactory.Get(depth + 1);
            _StoreProductDrilldownViewModel.UserEventFactory = Kernel_UserEventFactory.Get(depth + 1);
            _StoreProductDrilldownViewModel.ApplicationCulture = Kernel_ApplicationCulture.Get(depth + 1);
            _StoreProductDrilldownViewModel.ApplicationScopeProgressIndicator = Kernel_ApplicationScopeProgressIndicator.Get(depth + 1);
            _StoreProductDrilldownViewModel.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
            _StoreProductDrilldownViewModel.ExceptionLog = Kernel_ExceptionLog.Get(depth + 1);
            _StoreProductDrilldownViewModel.MessageBox = Kernel_MessageBox.Get(depth + 1);
            // Kernel_MusicClientFactory.Get is called here a second time, after the constructor
            // call above; whether both calls return the same object is decided by that class.
            _StoreProductDrilldownViewModel.MusicApiFactory = Kernel_MusicClientFactory.Get(depth + 1);
            _StoreProductDrilldownViewModel.Navigation = Kernel_NavigationModel.Get(depth + 1);
            _StoreProductDrilldownViewModel.ResponseErrorHandler = Kernel_ResponseErrorHandler.Get(depth + 1);
            _StoreProductDrilldownViewModel.ErrorAlerter = Kernel_ErrorAlerter.Get(depth + 1);
            _StoreProductDrilldownViewModel.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);

            return _StoreProductDrilldownViewModel;
        }
        
        /// <summary>
        /// Causes the singleton instance to be cleared. For testing purposes.
        /// </summary>
        public static void Clear()
        {
            // Get is unaffected, since the next call builds a new instance anyway; only the
            // field's value changes.
            _StoreProductDrilldownViewModel = null;
        }
        
        /// <summary>
        /// Replace the singleton instance. For testing purposes.
        /// </summary>
        public static void Rebind(StoreProductDrilldownViewModel value)
        {
            // The value is stored, but the next Get replaces it and never returns it.
            _StoreProductDrilldownViewModel = value;
        }
    }
}
