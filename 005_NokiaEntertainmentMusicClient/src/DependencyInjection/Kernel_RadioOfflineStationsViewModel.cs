/*
 * Lazily builds and caches a RadioOfflineStationsViewModel. The constructor receives the
 * dispatcher and user entitlements. Flyouts, analytics, concurrency checker, playlist provider
 * factory, first-time use, artist image, station tile and offline station providers, the player,
 * the radio player and the common UI services are set as properties from their kernels. Repeated
 * Gets return the same instance, so state held in it persists across requests until Clear or
 * Rebind replaces it.
 */
namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    using Nokia.Entertainment.Music.Client.ViewModels.Radio;

    [CoverageExclude]
    internal static class Kernel_RadioOfflineStationsViewModel
    {
        /// <summary>
        /// Cache slot for the instance. It is set by Get on the first build, by Rebind, or to null
        /// by Clear.
        /// </summary>
        static private RadioOfflineStationsViewModel _RadioOfflineStationsViewModel = null;

        /// <summary>
        /// Returns an instance of RadioOfflineStationsViewModel.
        /// </summary>
        internal static RadioOfflineStationsViewModel Get()
        {
            // Once set, Get does no further work and calls no other kernel.
            if (Kernel_RadioOfflineStationsViewModel._RadioOfflineStationsViewModel != null)
                return Kernel_RadioOfflineStationsViewModel._RadioOfflineStationsViewModel;

            // Only these two dependencies can be used inside the constructor, because the rest are
            // assigned after it returns.
            var radioOfflineStationsViewModel = new RadioOfflineStationsViewModel(Kernel_Dispatcher.Get(), Kernel_UserEntitlements.Get());
            // The early store ensures that if any of the kernel calls below leads back here, it
            // gets this object rather than starting a second build.
            Kernel_RadioOfflineStationsViewModel._RadioOfflineStationsViewModel = radioOfflineStationsViewModel;
            radioOfflineStationsViewModel.SettingFlyouts = Kernel_SettingFlyouts.Get();
            radioOfflineStationsViewModel.MusicAnalytics = Kernel_MusicAnalytics.Get();
            radioOfflineStationsViewModel.ConcurrencyChecker = Kernel_ConcurrencyChecker.Get();
            radioOfflineStationsViewModel.PlaylistProviderFactory = Kernel_PlaylistProviderFactory.Get();
            radioOfflineStationsViewModel.FirstTimeUse = Kernel_FirstTimeUse.Get();
            radioOfflineStationsViewModel.ArtistImageProvider = Kernel_ArtistImageProvider.Get();
            radioOfflineStationsViewModel.StationTileProvider = Kernel_StationTileProvider.Get();
            radioOfflineStationsViewModel.OfflineRadioStationProvider = Kernel_OfflineRadioStationProvider.Get();
            radioOfflineStationsViewModel.Player = Kernel_Player.Get();
            radioOfflineStationsViewModel.RadioPlayer = Kernel_RadioPlayer.Get();
            radioOfflineStationsViewModel.ApplicationProgress = Kernel_ApplicationProgress.Get();
            radioOfflineStationsViewModel.Navigation = Kernel_Navigation.Get();
            radioOfflineStationsViewModel.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
            radioOfflineStationsViewModel.MessageDialog = Kernel_MessageDialog.Get();
            radioOfflineStationsViewModel.Sharing = Kernel_Sharing.Get();
            radioOfflineStationsViewModel.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
            radioOfflineStationsViewModel.Subscription = Kernel_Subscription.Get();
            
            // Callers get the field value, which is the instance just wired unless the field
            // changed during injection.
            return Kernel_RadioOfflineStationsViewModel._RadioOfflineStationsViewModel;
        }

        /// <summary>
        /// Clears global instance of RadioOfflineStationsViewModel. Next Get() call will create new RadioOfflineStationsViewModel instance.
        /// </summary>
        internal static void Clear()
        {
            // Later Gets create a fresh view model. Whoever still holds the old one keeps using
            // it.
            Kernel_RadioOfflineStationsViewModel._RadioOfflineStationsViewModel = null;
        }

        /// <summary>
        /// Rebinds given instance of RadioOfflineStationsViewModel to be singleton returned in Get(). Used for unit test purposes.
        /// </summary>
        internal static void Rebind(RadioOfflineStationsViewModel value)
        {
            // The rebound object is returned as given, with none of the property injection
            // applied.
            Kernel_RadioOfflineStationsViewModel._RadioOfflineStationsViewModel = value;
        }
    }
}
