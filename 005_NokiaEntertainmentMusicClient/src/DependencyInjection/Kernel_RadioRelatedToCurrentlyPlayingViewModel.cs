/*
 * Lazily creates one RadioRelatedToCurrentlyPlayingViewModel and returns it on every later Get.
 * The dispatcher and user entitlements are passed to the constructor. Mix groupings, concurrency
 * checker, playlist provider factory, first-time use, artist image, station tile and offline
 * station providers, player, radio player and the common UI services are then set as properties,
 * each from its own kernel. These services are shared with other view models built the same way,
 * so this one sees the same player and radio player objects as they do. Clear empties the cache,
 * and Rebind installs a chosen instance.
 */
namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    using Nokia.Entertainment.Music.Client.ViewModels.Radio;

    [CoverageExclude]
    internal static class Kernel_RadioRelatedToCurrentlyPlayingViewModel
    {
        /// <summary>
        /// Cache slot read by Get and overwritten by Clear and Rebind.
        /// </summary>
        static private RadioRelatedToCurrentlyPlayingViewModel _RadioRelatedToCurrentlyPlayingViewModel = null;

        /// <summary>
        /// Returns an instance of RadioRelatedToCurrentlyPlayingViewModel.
        /// </summary>
        internal static RadioRelatedToCurrentlyPlayingViewModel Get()
        {
            // When non-null, Get returns immediately without constructing anything or calling any
            // other kernel.
            if (Kernel_RadioRelatedToCurrentlyPlayingViewModel._RadioRelatedToCurrentlyPlayingViewModel != null)
                return Kernel_RadioRelatedToCurrentlyPlayingViewModel._RadioRelatedToCurrentlyPlayingViewModel;

            // Only the dispatcher and entitlements exist during construction. Everything below
            // arrives after the constructor returns.
            var radioRelatedToCurrentlyPlayingViewModel = new RadioRelatedToCurrentlyPlayingViewModel(Kernel_Dispatcher.Get(), Kernel_UserEntitlements.Get());
            // Putting the instance in the cache before injection means a lookup that reaches this
            // Get again during wiring reuses it instead of recursing into another build.
            Kernel_RadioRelatedToCurrentlyPlayingViewModel._RadioRelatedToCurrentlyPlayingViewModel = radioRelatedToCurrentlyPlayingViewModel;
            radioRelatedToCurrentlyPlayingViewModel.MixGroupings = Kernel_MixGroupings.Get();
            radioRelatedToCurrentlyPlayingViewModel.ConcurrencyChecker = Kernel_ConcurrencyChecker.Get();
            radioRelatedToCurrentlyPlayingViewModel.PlaylistProviderFactory = Kernel_PlaylistProviderFactory.Get();
            radioRelatedToCurrentlyPlayingViewModel.FirstTimeUse = Kernel_FirstTimeUse.Get();
            radioRelatedToCurrentlyPlayingViewModel.ArtistImageProvider = Kernel_ArtistImageProvider.Get();
            radioRelatedToCurrentlyPlayingViewModel.StationTileProvider = Kernel_StationTileProvider.Get();
            radioRelatedToCurrentlyPlayingViewModel.OfflineRadioStationProvider = Kernel_OfflineRadioStationProvider.Get();
            radioRelatedToCurrentlyPlayingViewModel.Player = Kernel_Player.Get();
            radioRelatedToCurrentlyPlayingViewModel.RadioPlayer = Kernel_RadioPlayer.Get();
            radioRelatedToCurrentlyPlayingViewModel.ApplicationProgress = Kernel_ApplicationProgress.Get();
            radioRelatedToCurrentlyPlayingViewModel.Navigation = Kernel_Navigation.Get();
            radioRelatedToCurrentlyPlayingViewModel.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
            radioRelatedToCurrentlyPlayingViewModel.MessageDialog = Kernel_MessageDialog.Get();
            radioRelatedToCurrentlyPlayingViewModel.Sharing = Kernel_Sharing.Get();
            radioRelatedToCurrentlyPlayingViewModel.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
            radioRelatedToCurrentlyPlayingViewModel.Subscription = Kernel_Subscription.Get();
            
            // Returns the field, not the local variable. They match unless something reassigned
            // the field while the properties were set.
            return Kernel_RadioRelatedToCurrentlyPlayingViewModel._RadioRelatedToCurrentlyPlayingViewModel;
        }

        /// <summary>
        /// Clears global instance of RadioRelatedToCurrentlyPlayingViewModel. Next Get() call will create new RadioRelatedToCurrentlyPlayingViewModel instance.
        /// </summary>
        internal static void Clear()
        {
            // The next Get constructs and wires a new instance. References to the old one held
            // elsewhere are unaffected.
            Kernel_RadioRelatedToCurrentlyPlayingViewModel._RadioRelatedToCurrentlyPlayingViewModel = null;
        }

        /// <summary>
        /// Rebinds given instance of RadioRelatedToCurrentlyPlayingViewModel to be singleton returned in Get(). Used for unit test purposes.
        /// </summary>
        internal static void Rebind(RadioRelatedToCurrentlyPlayingViewModel value)
        {
            // A rebound value is returned by Get as it is, without any properties being set.
            // Rebinding null has the same effect as Clear.
            Kernel_RadioRelatedToCurrentlyPlayingViewModel._RadioRelatedToCurrentlyPlayingViewModel = value;
        }
    }
}
