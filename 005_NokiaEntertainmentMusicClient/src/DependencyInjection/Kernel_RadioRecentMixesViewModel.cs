/*
 * Supplies a single RadioRecentMixesViewModel built on first demand. The dispatcher and user
 * entitlements go to the constructor. Favourite checker, radio data context, concurrency checker,
 * playlist and station providers, player, radio player and the common UI services are assigned
 * afterwards from their own kernels. The stored object is returned by every later Get, and Clear
 * or Rebind are the only ways to change it.
 */
namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    using Nokia.Entertainment.Music.Client.ViewModels.Radio;

    [CoverageExclude]
    internal static class Kernel_RadioRecentMixesViewModel
    {
        /// <summary>
        /// Holds the cached view model. Null means none has been built yet, or the cache was
        /// cleared.
        /// </summary>
        static private RadioRecentMixesViewModel _RadioRecentMixesViewModel = null;

        /// <summary>
        /// Returns an instance of RadioRecentMixesViewModel.
        /// </summary>
        internal static RadioRecentMixesViewModel Get()
        {
            // Example: the first Get builds and wires the instance; a second Get hits this check
            // and returns the same reference.
            if (Kernel_RadioRecentMixesViewModel._RadioRecentMixesViewModel != null)
                return Kernel_RadioRecentMixesViewModel._RadioRecentMixesViewModel;

            // Constructor arguments are the only dependencies available during construction.
            var radioRecentMixesViewModel = new RadioRecentMixesViewModel(Kernel_Dispatcher.Get(), Kernel_UserEntitlements.Get());
            // Cached before wiring, so a re-entrant Get from any dependency's setup receives this
            // instance and does not recurse.
            Kernel_RadioRecentMixesViewModel._RadioRecentMixesViewModel = radioRecentMixesViewModel;
            radioRecentMixesViewModel.FavouriteChecker = Kernel_FavouriteChecker.Get();
            radioRecentMixesViewModel.RadioDataContext = Kernel_RadioDataContext.Get();
            radioRecentMixesViewModel.ConcurrencyChecker = Kernel_ConcurrencyChecker.Get();
            radioRecentMixesViewModel.PlaylistProviderFactory = Kernel_PlaylistProviderFactory.Get();
            radioRecentMixesViewModel.FirstTimeUse = Kernel_FirstTimeUse.Get();
            radioRecentMixesViewModel.ArtistImageProvider = Kernel_ArtistImageProvider.Get();
            radioRecentMixesViewModel.StationTileProvider = Kernel_StationTileProvider.Get();
            radioRecentMixesViewModel.OfflineRadioStationProvider = Kernel_OfflineRadioStationProvider.Get();
            radioRecentMixesViewModel.Player = Kernel_Player.Get();
            radioRecentMixesViewModel.RadioPlayer = Kernel_RadioPlayer.Get();
            radioRecentMixesViewModel.ApplicationProgress = Kernel_ApplicationProgress.Get();
            radioRecentMixesViewModel.Navigation = Kernel_Navigation.Get();
            radioRecentMixesViewModel.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
            radioRecentMixesViewModel.MessageDialog = Kernel_MessageDialog.Get();
            radioRecentMixesViewModel.Sharing = Kernel_Sharing.Get();
            radioRecentMixesViewModel.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
            radioRecentMixesViewModel.Subscription = Kernel_Subscription.Get();
            
            // Returns the cached field after injection is complete.
            return Kernel_RadioRecentMixesViewModel._RadioRecentMixesViewModel;
        }

        /// <summary>
        /// Clears global instance of RadioRecentMixesViewModel. Next Get() call will create new RadioRecentMixesViewModel instance.
        /// </summary>
        internal static void Clear()
        {
            // Resets this slot only. Radio data context, players and other services remain cached
            // wherever their kernels keep them.
            Kernel_RadioRecentMixesViewModel._RadioRecentMixesViewModel = null;
        }

        /// <summary>
        /// Rebinds given instance of RadioRecentMixesViewModel to be singleton returned in Get(). Used for unit test purposes.
        /// </summary>
        internal static void Rebind(RadioRecentMixesViewModel value)
        {
            // Get returns this object directly, so a test double must already have the properties
            // it relies on.
            Kernel_RadioRecentMixesViewModel._RadioRecentMixesViewModel = value;
        }
    }
}
