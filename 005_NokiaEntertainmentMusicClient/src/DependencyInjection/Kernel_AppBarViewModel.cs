/*
 * Builds one AppBarViewModel the first time it is asked for and hands back that same object on
 * later requests, until Clear or Rebind replaces it. Get passes the dispatcher and user
 * entitlements through the constructor. It then sets the remaining services as properties, each
 * taken from its own Kernel_ class, so this view model shares those services with every other
 * caller of those kernels.
 */
namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    using Nokia.Entertainment.Music.Client.ViewModels;

    [CoverageExclude]
    internal static class Kernel_AppBarViewModel
    {
        /// <summary>
        /// Null means nothing is cached yet. Any non-null value, whether built by Get or passed to
        /// Rebind, is what Get returns.
        /// </summary>
        static private AppBarViewModel _AppBarViewModel = null;

        /// <summary>
        /// Returns an instance of AppBarViewModel.
        /// </summary>
        internal static AppBarViewModel Get()
        {
            if (Kernel_AppBarViewModel._AppBarViewModel != null)
                return Kernel_AppBarViewModel._AppBarViewModel;

            var appBarViewModel = new AppBarViewModel(Kernel_Dispatcher.Get(), Kernel_UserEntitlements.Get());
            // The instance is stored before its properties are filled. If any Get call below leads
            // back into this kernel, it receives this instance instead of building a second one.
            Kernel_AppBarViewModel._AppBarViewModel = appBarViewModel;
            appBarViewModel.GlobalSelectionManager = Kernel_GlobalSelectionManager.Get();
            appBarViewModel.MusicAnalytics = Kernel_MusicAnalytics.Get();
            appBarViewModel.LyricsViewModel = Kernel_LyricsViewModel.Get();
            appBarViewModel.Player = Kernel_Player.Get();
            appBarViewModel.AppBarVisibility = Kernel_AppBarVisibility.Get();
            appBarViewModel.EventAggregator = Kernel_EventAggregator.Get();
            appBarViewModel.ApplicationProgress = Kernel_ApplicationProgress.Get();
            appBarViewModel.Navigation = Kernel_Navigation.Get();
            appBarViewModel.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
            appBarViewModel.MessageDialog = Kernel_MessageDialog.Get();
            appBarViewModel.Sharing = Kernel_Sharing.Get();
            appBarViewModel.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
            appBarViewModel.Subscription = Kernel_Subscription.Get();
            
            return Kernel_AppBarViewModel._AppBarViewModel;
        }

        /// <summary>
        /// Clears global instance of AppBarViewModel. Next Get() call will create new AppBarViewModel instance.
        /// </summary>
        internal static void Clear()
        {
            Kernel_AppBarViewModel._AppBarViewModel = null;
        }

        /// <summary>
        /// Rebinds given instance of AppBarViewModel to be singleton returned in Get(). Used for unit test purposes.
        /// </summary>
        internal static void Rebind(AppBarViewModel value)
        {
            // Get returns a rebound instance as it is and does not fill its properties. Passing
            // null behaves like Clear.
            Kernel_AppBarViewModel._AppBarViewModel = value;
        }
    }
}
