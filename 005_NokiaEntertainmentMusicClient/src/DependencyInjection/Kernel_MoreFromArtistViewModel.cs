/*
 * Lazily creates and caches a MoreFromArtistViewModel. The dispatcher and user entitlements go to
 * the constructor. Artist content, launcher, analytics, event aggregator, playlist and radio
 * providers, both players and the common UI services are assigned as properties from their own
 * kernels. Every later Get returns the cached object until Clear empties the field or Rebind puts
 * a different object in it. Because the dependencies come from shared kernels, this view model
 * works on the same player and radio player objects as any other view model that is wired the same
 * way.
 */
namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    using Nokia.Entertainment.Music.Client.ViewModels.MoreFromArtist;

    [CoverageExclude]
    internal static class Kernel_MoreFromArtistViewModel
    {
        /// <summary>
        /// Holds the one instance that Get returns, or null before the first build and after Clear.
        /// </summary>
        static private MoreFromArtistViewModel _MoreFromArtistViewModel = null;

        /// <summary>
        /// Returns an instance of MoreFromArtistViewModel.
        /// </summary>
        internal static MoreFromArtistViewModel Get()
        {
            // Fast path: once the field is set, no dependency kernel is consulted again.
            if (Kernel_MoreFromArtistViewModel._MoreFromArtistViewModel != null)
                return Kernel_MoreFromArtistViewModel._MoreFromArtistViewModel;

            // Two dependencies are given at construction, so they are available inside the
            // constructor. The rest are not.
            var moreFromArtistViewModel = new MoreFromArtistViewModel(Kernel_Dispatcher.Get(), Kernel_UserEntitlements.Get());
            // Storing here, before the long property list, means a re-entrant Get during injection
            // returns this object instead of recursing into another build.
            Kernel_MoreFromArtistViewModel._MoreFromArtistViewModel = moreFromArtistViewModel;
            moreFromArtistViewModel.MoreFromArtist = Kernel_MoreFromArtist.Get();
            moreFromArtistViewModel.Launcher = Kernel_Launcher.Get();
            moreFromArtistViewModel.MusicAnalytics = Kernel_MusicAnalytics.Get();
            moreFromArtistViewModel.EventAggregator = Kernel_EventAggregator.Get();
            moreFromArtistViewModel.ConcurrencyChecker = Kernel_ConcurrencyChecker.Get();
            moreFromArtistViewModel.PlaylistProviderFactory = Kernel_PlaylistProviderFactory.Get();
            moreFromArtistViewModel.FirstTimeUse = Kernel_FirstTimeUse.Get();
            moreFromArtistViewModel.ArtistImageProvider = Kernel_ArtistImageProvider.Get();
            moreFromArtistViewModel.StationTileProvider = Kernel_StationTileProvider.Get();
            moreFromArtistViewModel.OfflineRadioStationProvider = Kernel_OfflineRadioStationProvider.Get();
            moreFromArtistViewModel.Player = Kernel_Player.Get();
            moreFromArtistViewModel.RadioPlayer = Kernel_RadioPlayer.Get();
            moreFromArtistViewModel.ApplicationProgress = Kernel_ApplicationProgress.Get();
            moreFromArtistViewModel.Navigation = Kernel_Navigation.Get();
            moreFromArtistViewModel.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
            moreFromArtistViewModel.MessageDialog = Kernel_MessageDialog.Get();
            moreFromArtistViewModel.Sharing = Kernel_Sharing.Get();
            moreFromArtistViewModel.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
            moreFromArtistViewModel.Subscription = Kernel_Subscription.Get();
            
            // The caller receives whatever the field holds after injection, which is normally the
            // object built above.
            return Kernel_MoreFromArtistViewModel._MoreFromArtistViewModel;
        }

        /// <summary>
        /// Clears global instance of MoreFromArtistViewModel. Next Get() call will create new MoreFromArtistViewModel instance.
        /// </summary>
        internal static void Clear()
        {
            // Only this cache entry is dropped. The next Get builds a new view model, and the
            // injected services it receives are whatever their kernels return then.
            Kernel_MoreFromArtistViewModel._MoreFromArtistViewModel = null;
        }

        /// <summary>
        /// Rebinds given instance of MoreFromArtistViewModel to be singleton returned in Get(). Used for unit test purposes.
        /// </summary>
        internal static void Rebind(MoreFromArtistViewModel value)
        {
            // A rebound object is returned by Get untouched, so it must already carry any
            // properties its callers use.
            Kernel_MoreFromArtistViewModel._MoreFromArtistViewModel = value;
        }
    }
}
