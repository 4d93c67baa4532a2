/*
 * Creates a new RadioDrilldownViewModel on each Get call through its parameterless constructor and
 * stores it in the static field. It then sets the radio, sign-in, store, playback and shared
 * application services from other kernels' Get methods. Get never reads the field before building,
 * so nothing is cached here: Clear and Rebind change only what the field holds until the next Get
 * overwrites it.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.ViewModels.Radio;
    
    [CoverageExclude]
    public static class Kernel_RadioDrilldownViewModel
    {
        /// <summary>
        /// Last instance built by Get or set by Rebind; Get overwrites it before reading it.
        /// </summary>
        private static Nokia.Media.MusicClient.ViewModels.Radio.RadioDrilldownViewModel _RadioDrilldownViewModel;
        
        /// <summary>
        /// Gets an object of type RadioDrilldownViewModel.
        /// </summary>
        public static Nokia.Media.MusicClient.ViewModels.Radio.RadioDrilldownViewModel Get(int depth = 0)
        {
            Nokia.Media.MusicClient.ViewModels.Radio.RadioDrilldownViewModel result = new Nokia.Media.MusicClient.ViewModels.Radio.RadioDrilldownViewModel();
            Kernel_RadioDrilldownViewModel._RadioDrilldownViewModel = result;
            // Each dependency is requested with depth + 1; a top-level Get() at depth 0 passes 1.
            result.RadioTileModel = Kernel_RadioTileModel.Get(depth + 1);
            result.SignInManager = Kernel_SignInManager.Get(depth + 1);
            result.StoreSettings = Kernel_StoreSettings.Get(depth + 1);
            result.InitiatePlaybackModel = Kernel_InitiatePlaybackModel.Get(depth + 1);
            result.OfflineRadio = Kernel_OfflineRadio.Get(depth + 1);
            result.RadioContextFactory = Kernel_RadioContextFactory.Get(depth + 1);
            result.RadioDataChargesWarning = Kernel_RadioDataChargesWarningModel.Get(depth + 1);
            result.RadioEnabled = Kernel_RadioEnabled.Get(depth + 1);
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
            // Returns the field, not result; the two differ only if the field was replaced while
            // the properties were being set.
            return Kernel_RadioDrilldownViewModel._RadioDrilldownViewModel;
        }

        /// <summary>
        /// Clears the RadioDrilldownViewModel singleton references.
        /// </summary>
        public static void Clear()
        {
            Kernel_RadioDrilldownViewModel._RadioDrilldownViewModel = null;
        }
        
        /// <summary>
        /// Sets the RadioDrilldownViewModel singleton reference.
        /// </summary>
        public static void Rebind(Nokia.Media.MusicClient.ViewModels.Radio.RadioDrilldownViewModel value)
        {
            Kernel_RadioDrilldownViewModel._RadioDrilldownViewModel = value;
        }
    }
}
