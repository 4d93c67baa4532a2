/*
 * Builds a FirstTimeUseMixesViewModel on every call to Get. Two kernel-supplied dependencies go to
 * its constructor, and the remaining properties are then set from other kernels' Get methods. Get,
 * Clear and Rebind all write the static field, but Get never reads it before building, so each
 * call yields a fresh instance rather than a shared one.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.ViewModels.FTU;
    
    [CoverageExclude]
    public static class Kernel_FirstTimeUseMixesViewModel
    {
        /// <summary>
        /// Holds the instance most recently built by Get or passed to Rebind; Get returns whatever
        /// this field holds when it finishes.
        /// </summary>
        private static Nokia.Media.MusicClient.ViewModels.FTU.FirstTimeUseMixesViewModel _FirstTimeUseMixesViewModel;
        
        /// <summary>
        /// Gets an object of type FirstTimeUseMixesViewModel.
        /// </summary>
        public static Nokia.Media.MusicClient.ViewModels.FTU.FirstTimeUseMixesViewModel Get(int depth = 0)
        {
            // Every dependency receives depth + 1, so a top-level Get() at depth 0 hands 1 to
            // PanoramaModel, StoreSettings and each property dependency below.
            Nokia.Media.MusicClient.ViewModels.FTU.FirstTimeUseMixesViewModel result = new Nokia.Media.MusicClient.ViewModels.FTU.FirstTimeUseMixesViewModel(Kernel_PanoramaModel.Get(depth + 1), Kernel_StoreSettings.Get(depth + 1));
            Kernel_FirstTimeUseMixesViewModel._FirstTimeUseMixesViewModel = result;
            result.InitiatePlayback = Kernel_InitiatePlaybackModel.Get(depth + 1);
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
            // Returns the field rather than result; the two differ only if Clear, Rebind or
            // another Get call changed the field while the properties were being set.
            return Kernel_FirstTimeUseMixesViewModel._FirstTimeUseMixesViewModel;
        }
        
        /// <summary>
        /// Clears the FirstTimeUseMixesViewModel singleton references.
        /// </summary>
        public static void Clear()
        {
            Kernel_FirstTimeUseMixesViewModel._FirstTimeUseMixesViewModel = null;
        }
        
        /// <summary>
        /// Sets the FirstTimeUseMixesViewModel singleton reference.
        /// </summary>
        public static void Rebind(Nokia.Media.MusicClient.ViewModels.FTU.FirstTimeUseMixesViewModel value)
        {
            Kernel_FirstTimeUseMixesViewModel._FirstTimeUseMixesViewModel = value;
        }
    }
}
