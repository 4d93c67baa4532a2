/*
 * Lazily builds and caches a RadioTopStationsViewModel. The dispatcher and user entitlements go to
 * the constructor. Settings service, mix groupings, concurrency checker, playlist provider
 * factory, first-time use, artist image, station tile and offline station providers, player, radio
 * player and common UI services are assigned as properties from their kernels. Later Gets return
 * the same object until Clear or Rebind replaces it.
 */
namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    using Nokia.Entertainment.Music.Client.ViewModels.Radio;

    [CoverageExclude]
    internal static class Kernel_RadioTopStationsViewModel
    {
        /// <summary>
        /// Shared cache slot for Get, Clear and Rebind.
        /// </summary>
        static private RadioTopStationsViewModel _RadioTopStationsViewModel = null;

        /// <summary>
        /// Returns an instance of RadioTopStationsViewModel.
        /// </summary>
        internal static RadioTopStationsViewModel Get()
        {
            // Returns early once an instance exists, whether it was built here or supplied through
            // Rebind.
            if (Kernel_RadioTopStationsViewModel._RadioTopStationsViewModel != null)
                return Kernel_RadioTopStationsViewModel._RadioTopStationsViewModel;

            // The settings service and the other property dependencies are not yet set while this
            // constructor runs.
            var radioTopStationsViewModel = new RadioTopStationsViewModel(Kernel_Dispatcher.Get(), Kernel_UserEntitlements.Get());
            // Caching precedes injection, so a re-entrant call from any dependency's setup gets
            // this object rather than a second build.
            Kernel_RadioTopStationsViewModel._RadioTopStationsViewModel = radioTopStationsViewModel;
            radioTopStationsViewModel.SettingsService = Kernel_SettingsService.Get();
            radioTopStationsViewModel.MixGroupings = Kernel_MixGroupings.Get();
            radioTopStationsViewModel.ConcurrencyChecker = Kernel_ConcurrencyChecker.Get();
            radioTopStationsViewModel.PlaylistProviderFactory = Kernel_PlaylistProviderFactory.Get();
            radioTopStationsViewModel.FirstTimeUse = Kernel_FirstTimeUse.Get();
            radioTopStationsViewModel.ArtistImageProvider = Kernel_ArtistImageProvider.Get();
            radioTopStationsViewModel.StationTileProvider = Kernel_StationTileProvider.Get();
            radioTopStationsViewModel.OfflineRadioStationProvider = Kernel_OfflineRadioStationProvider.Get();
            radioTopStationsViewModel.Player = Kernel_Player.Get();
            radioTopStationsViewModel.RadioPlayer = Kernel_RadioPlayer.Get();
            radioTopStationsViewModel.ApplicationProgress = Kernel_ApplicationProgress.Get();
            radioTopStationsViewModel.Navigation = Kernel_Navigation.Get();
            radioTopStationsViewModel.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
            radioTopStationsViewModel.MessageDialog = Kernel_MessageDialog.Get();
            radioTopStationsViewModel.Sharing = Kernel_Sharing.Get();
            radioTopStationsViewModel.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
            radioTopStationsViewModel.Subscription = Kernel_Subscription.Get();
            
            // Returns whatever the field holds after injection, which is normally the instance
            // just built.
            return Kernel_RadioTopStationsViewModel._RadioTopStationsViewModel;
        }

        /// <summary>
        /// Clears global instance of RadioTopStationsViewModel. Next Get() call will create new RadioTopStationsViewModel instance.
        /// </summary>
        internal static void Clear()
        {
            // Later Gets build and wire a new instance. Existing references keep the old one.
            Kernel_RadioTopStationsViewModel._RadioTopStationsViewModel = null;
        }

        /// <summary>
        /// Rebinds given instance of RadioTopStationsViewModel to be singleton returned in Get(). Used for unit test purposes.
        /// </summary>
        internal static void Rebind(RadioTopStationsViewModel value)
        {
            // Get returns this value without assigning any of the properties listed above.
            Kernel_RadioTopStationsViewModel._RadioTopStationsViewModel = value;
        }
    }
}
