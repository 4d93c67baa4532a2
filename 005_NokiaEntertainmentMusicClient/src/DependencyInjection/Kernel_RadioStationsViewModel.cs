/*
 * Keeps one RadioStationsViewModel, built lazily. The first Get passes the dispatcher and user
 * entitlements to the constructor and caches the result. It then sets mix groupings, analytics,
 * concurrency checker, playlist and station providers, player, radio player and the shared UI
 * services from their kernels. Every later call returns the cached object, until Clear or Rebind
 * changes what is stored.
 */
namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    using Nokia.Entertainment.Music.Client.ViewModels.Radio;

    [CoverageExclude]
    internal static class Kernel_RadioStationsViewModel
    {
        /// <summary>
        /// Null before the first Get and after Clear. Otherwise it holds the instance Get returns.
        /// </summary>
        static private RadioStationsViewModel _RadioStationsViewModel = null;

        /// <summary>
        /// Returns an instance of RadioStationsViewModel.
        /// </summary>
        internal static RadioStationsViewModel Get()
        {
            // Example: Rebind(mock) followed by Get returns the mock through this branch, and no
            // construction runs.
            if (Kernel_RadioStationsViewModel._RadioStationsViewModel != null)
                return Kernel_RadioStationsViewModel._RadioStationsViewModel;

            var radioStationsViewModel = new RadioStationsViewModel(Kernel_Dispatcher.Get(), Kernel_UserEntitlements.Get());
            // Stored before the properties are set, so any cycle back into this Get returns this
            // instance.
            Kernel_RadioStationsViewModel._RadioStationsViewModel = radioStationsViewModel;
            radioStationsViewModel.MixGroupings = Kernel_MixGroupings.Get();
            radioStationsViewModel.MusicAnalytics = Kernel_MusicAnalytics.Get();
            radioStationsViewModel.ConcurrencyChecker = Kernel_ConcurrencyChecker.Get();
            radioStationsViewModel.PlaylistProviderFactory = Kernel_PlaylistProviderFactory.Get();
            radioStationsViewModel.FirstTimeUse = Kernel_FirstTimeUse.Get();
            radioStationsViewModel.ArtistImageProvider = Kernel_ArtistImageProvider.Get();
            radioStationsViewModel.StationTileProvider = Kernel_StationTileProvider.Get();
            radioStationsViewModel.OfflineRadioStationProvider = Kernel_OfflineRadioStationProvider.Get();
            radioStationsViewModel.Player = Kernel_Player.Get();
            radioStationsViewModel.RadioPlayer = Kernel_RadioPlayer.Get();
            radioStationsViewModel.ApplicationProgress = Kernel_ApplicationProgress.Get();
            radioStationsViewModel.Navigation = Kernel_Navigation.Get();
            radioStationsViewModel.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
            radioStationsViewModel.MessageDialog = Kernel_MessageDialog.Get();
            radioStationsViewModel.Sharing = Kernel_Sharing.Get();
            radioStationsViewModel.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
            radioStationsViewModel.Subscription = Kernel_Subscription.Get();
            
            // The field is returned after every property has been assigned.
            return Kernel_RadioStationsViewModel._RadioStationsViewModel;
        }

        /// <summary>
        /// Clears global instance of RadioStationsViewModel. Next Get() call will create new RadioStationsViewModel instance.
        /// </summary>
        internal static void Clear()
        {
            // Does not touch the shared services, which stay in their own kernels for the next
            // build.
            Kernel_RadioStationsViewModel._RadioStationsViewModel = null;
        }

        /// <summary>
        /// Rebinds given instance of RadioStationsViewModel to be singleton returned in Get(). Used for unit test purposes.
        /// </summary>
        internal static void Rebind(RadioStationsViewModel value)
        {
            Kernel_RadioStationsViewModel._RadioStationsViewModel = value;
        }
    }
}
