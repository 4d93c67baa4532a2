/*
 * Supplies one LyricsViewModel, built on demand and reused afterwards. Only the dispatcher goes
 * through the constructor. Lyrics, account, entitlements, concurrency checker, flyouts, player,
 * analytics and the common navigation, dialog, sharing, network and subscription services are
 * assigned as properties afterwards, so the constructor cannot see them.
 */
namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    using Nokia.Entertainment.Music.Client.ViewModels.Lyrics;

    [CoverageExclude]
    internal static class Kernel_LyricsViewModel
    {
        /// <summary>
        /// Shared by Get, Clear and Rebind. A null value makes the next Get build a fresh instance.
        /// </summary>
        static private LyricsViewModel _LyricsViewModel = null;

        /// <summary>
        /// Returns an instance of LyricsViewModel.
        /// </summary>
        internal static LyricsViewModel Get()
        {
            if (Kernel_LyricsViewModel._LyricsViewModel != null)
                return Kernel_LyricsViewModel._LyricsViewModel;

            // Anything the constructor needs must come through this argument, because the
            // properties are set only after it returns.
            var lyricsViewModel = new LyricsViewModel(Kernel_Dispatcher.Get());
            // Cached before injection, so a call chain that returns here during the property setup
            // gets this same object.
            Kernel_LyricsViewModel._LyricsViewModel = lyricsViewModel;
            lyricsViewModel.Lyrics = Kernel_Lyrics.Get();
            lyricsViewModel.Account = Kernel_Account.Get();
            lyricsViewModel.UserEntitlements = Kernel_UserEntitlements.Get();
            lyricsViewModel.ConcurrencyChecker = Kernel_ConcurrencyChecker.Get();
            lyricsViewModel.SettingFlyouts = Kernel_SettingFlyouts.Get();
            lyricsViewModel.Player = Kernel_Player.Get();
            lyricsViewModel.MusicAnalytics = Kernel_MusicAnalytics.Get();
            lyricsViewModel.ApplicationProgress = Kernel_ApplicationProgress.Get();
            lyricsViewModel.Navigation = Kernel_Navigation.Get();
            lyricsViewModel.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
            lyricsViewModel.MessageDialog = Kernel_MessageDialog.Get();
            lyricsViewModel.Sharing = Kernel_Sharing.Get();
            lyricsViewModel.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
            lyricsViewModel.Subscription = Kernel_Subscription.Get();
            
            return Kernel_LyricsViewModel._LyricsViewModel;
        }

        /// <summary>
        /// Clears global instance of LyricsViewModel. Next Get() call will create new LyricsViewModel instance.
        /// </summary>
        internal static void Clear()
        {
            // Resets only this field. The lyrics, player and other services stay cached in their
            // own kernels and are reused by the next build.
            Kernel_LyricsViewModel._LyricsViewModel = null;
        }

        /// <summary>
        /// Rebinds given instance of LyricsViewModel to be singleton returned in Get(). Used for unit test purposes.
        /// </summary>
        internal static void Rebind(LyricsViewModel value)
        {
            Kernel_LyricsViewModel._LyricsViewModel = value;
        }
    }
}
