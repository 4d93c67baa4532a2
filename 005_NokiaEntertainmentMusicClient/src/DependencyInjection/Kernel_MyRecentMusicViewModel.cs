/*
 * Hands out a single MyRecentMusicViewModel, creating it on the first Get with the dispatcher. It
 * then fills in recent music, music queue, player and the common UI services from their kernels.
 * Subsequent calls return the stored object directly. Clear forces a rebuild on the next call, and
 * Rebind substitutes an object of the caller's choosing.
 */
namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    using Nokia.Entertainment.Music.Client.ViewModels.MyMusic;

    [CoverageExclude]
    internal static class Kernel_MyRecentMusicViewModel
    {
        /// <summary>
        /// Null until the first Get, after Clear, or after Rebind with null.
        /// </summary>
        static private MyRecentMusicViewModel _MyRecentMusicViewModel = null;

        /// <summary>
        /// Returns an instance of MyRecentMusicViewModel.
        /// </summary>
        internal static MyRecentMusicViewModel Get()
        {
            // Example: Get, then Get again, yields the same reference, and the second call makes
            // no other kernel calls.
            if (Kernel_MyRecentMusicViewModel._MyRecentMusicViewModel != null)
                return Kernel_MyRecentMusicViewModel._MyRecentMusicViewModel;

            var myRecentMusicViewModel = new MyRecentMusicViewModel(Kernel_Dispatcher.Get());
            // Stored ahead of the property assignments, so any path that calls this Get again
            // during wiring reuses this instance.
            Kernel_MyRecentMusicViewModel._MyRecentMusicViewModel = myRecentMusicViewModel;
            myRecentMusicViewModel.MyRecentMusic = Kernel_MyRecentMusic.Get();
            myRecentMusicViewModel.MyMusicQueue = Kernel_MyMusicQueue.Get();
            myRecentMusicViewModel.Player = Kernel_Player.Get();
            myRecentMusicViewModel.ApplicationProgress = Kernel_ApplicationProgress.Get();
            myRecentMusicViewModel.Navigation = Kernel_Navigation.Get();
            myRecentMusicViewModel.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
            myRecentMusicViewModel.MessageDialog = Kernel_MessageDialog.Get();
            myRecentMusicViewModel.Sharing = Kernel_Sharing.Get();
            myRecentMusicViewModel.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
            myRecentMusicViewModel.Subscription = Kernel_Subscription.Get();
            
            return Kernel_MyRecentMusicViewModel._MyRecentMusicViewModel;
        }

        /// <summary>
        /// Clears global instance of MyRecentMusicViewModel. Next Get() call will create new MyRecentMusicViewModel instance.
        /// </summary>
        internal static void Clear()
        {
            // Existing holders of the old instance keep using it. Only later Get calls see the new
            // one.
            Kernel_MyRecentMusicViewModel._MyRecentMusicViewModel = null;
        }

        /// <summary>
        /// Rebinds given instance of MyRecentMusicViewModel to be singleton returned in Get(). Used for unit test purposes.
        /// </summary>
        internal static void Rebind(MyRecentMusicViewModel value)
        {
            Kernel_MyRecentMusicViewModel._MyRecentMusicViewModel = value;
        }
    }
}
