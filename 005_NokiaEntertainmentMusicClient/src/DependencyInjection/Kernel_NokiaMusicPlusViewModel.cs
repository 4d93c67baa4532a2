/*
 * Keeps one NokiaMusicPlusViewModel for the application. The first Get constructs it with the
 * dispatcher and caches it. It then assigns audio quality manager, account, application
 * configuration, setting flyouts, analytics and the shared UI services from their kernels. Later
 * Gets skip all of that and return the cached object. Clear and Rebind are the only ways to change
 * what Get returns.
 */
namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    using Nokia.Entertainment.Music.Client.ViewModels.Settings;

    [CoverageExclude]
    internal static class Kernel_NokiaMusicPlusViewModel
    {
        /// <summary>
        /// Single cache slot read and written by all three methods of this class.
        /// </summary>
        static private NokiaMusicPlusViewModel _NokiaMusicPlusViewModel = null;

        /// <summary>
        /// Returns an instance of NokiaMusicPlusViewModel.
        /// </summary>
        internal static NokiaMusicPlusViewModel Get()
        {
            // A non-null field short-circuits construction and injection entirely.
            if (Kernel_NokiaMusicPlusViewModel._NokiaMusicPlusViewModel != null)
                return Kernel_NokiaMusicPlusViewModel._NokiaMusicPlusViewModel;

            var nokiaMusicPlusViewModel = new NokiaMusicPlusViewModel(Kernel_Dispatcher.Get());
            // The cache is filled before injection, so re-entrant lookups during the property
            // setup resolve to this object.
            Kernel_NokiaMusicPlusViewModel._NokiaMusicPlusViewModel = nokiaMusicPlusViewModel;
            nokiaMusicPlusViewModel.AudioQualityManager = Kernel_AudioQualityManager.Get();
            nokiaMusicPlusViewModel.Account = Kernel_Account.Get();
            nokiaMusicPlusViewModel.ApplicationConfiguration = Kernel_ApplicationConfiguration.Get();
            nokiaMusicPlusViewModel.SettingFlyouts = Kernel_SettingFlyouts.Get();
            nokiaMusicPlusViewModel.MusicAnalytics = Kernel_MusicAnalytics.Get();
            nokiaMusicPlusViewModel.ApplicationProgress = Kernel_ApplicationProgress.Get();
            nokiaMusicPlusViewModel.Navigation = Kernel_Navigation.Get();
            nokiaMusicPlusViewModel.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
            nokiaMusicPlusViewModel.MessageDialog = Kernel_MessageDialog.Get();
            nokiaMusicPlusViewModel.Sharing = Kernel_Sharing.Get();
            nokiaMusicPlusViewModel.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
            nokiaMusicPlusViewModel.Subscription = Kernel_Subscription.Get();
            
            return Kernel_NokiaMusicPlusViewModel._NokiaMusicPlusViewModel;
        }

        /// <summary>
        /// Clears global instance of NokiaMusicPlusViewModel. Next Get() call will create new NokiaMusicPlusViewModel instance.
        /// </summary>
        internal static void Clear()
        {
            // Does not dispose or reset the old instance. It only stops Get from returning it.
            Kernel_NokiaMusicPlusViewModel._NokiaMusicPlusViewModel = null;
        }

        /// <summary>
        /// Rebinds given instance of NokiaMusicPlusViewModel to be singleton returned in Get(). Used for unit test purposes.
        /// </summary>
        internal static void Rebind(NokiaMusicPlusViewModel value)
        {
            // Get hands back this value without setting any of its properties.
            Kernel_NokiaMusicPlusViewModel._NokiaMusicPlusViewModel = value;
        }
    }
}
