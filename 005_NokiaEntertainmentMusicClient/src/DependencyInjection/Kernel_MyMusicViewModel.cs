/*
 * Creates the single MyMusicViewModel the first time it is asked for, passing the dispatcher to
 * its constructor. It then sets seventeen services as properties: the My Music library pieces,
 * player, settings, navigation, dialogs, sharing, network and subscription. The kernel keeps the
 * concrete type, so Rebind takes a MyMusicViewModel, not an interface.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.ViewModels.MyMusic;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_MyMusicViewModel
    {
        private static MyMusicViewModel _MyMusicViewModel;

        internal static MyMusicViewModel Get()
        {
            if (_MyMusicViewModel != null)
            {
                return _MyMusicViewModel;
            }

            var newMyMusicViewModel = new MyMusicViewModel(Kernel_Dispatcher.Get());

            // The view model is stored before any property is set. A dependency whose resolution
            // comes back to this Get receives the partly wired view model, and its later
            // properties stay null until the last assignment runs.
            _MyMusicViewModel = newMyMusicViewModel;
            
            // Unless those kernels were rebound, these three all reach the same
            // Concrete_MyMusicPopulationLock object. The view model gets it directly here, and
            // again through the library view and the library population, which also share one
            // database context.
            newMyMusicViewModel.MyMusicPopulationStatus = Kernel_MyMusicPopulationStatus.Get();
            newMyMusicViewModel.MyMusicLibraryView = Kernel_MyMusicLibraryView.Get();
            newMyMusicViewModel.MyMusicLibraryPopulation = Kernel_MyMusicLibraryPopulation.Get();
            newMyMusicViewModel.MyMusicQueue = Kernel_MyMusicQueue.Get();
            newMyMusicViewModel.Player = Kernel_Player.Get();
            newMyMusicViewModel.FirstTimeUse = Kernel_FirstTimeUse.Get();
            newMyMusicViewModel.SettingsService = Kernel_SettingsService.Get();
            newMyMusicViewModel.MusicAnalytics = Kernel_MusicAnalytics.Get();
            newMyMusicViewModel.VisibilityModel = Kernel_VisibilityModel.Get();
            newMyMusicViewModel.GlobalSelectionManager = Kernel_GlobalSelectionManager.Get();
            newMyMusicViewModel.ApplicationProgress = Kernel_ApplicationProgress.Get();
            newMyMusicViewModel.Navigation = Kernel_Navigation.Get();
            newMyMusicViewModel.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
            newMyMusicViewModel.MessageDialog = Kernel_MessageDialog.Get();
            newMyMusicViewModel.Sharing = Kernel_Sharing.Get();
            // Network information comes from Kernel_DeviceNetworkInformation. The concurrency
            // checker and both static notifications use the same source.
            newMyMusicViewModel.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
            newMyMusicViewModel.Subscription = Kernel_Subscription.Get();


            return _MyMusicViewModel;
        }
        
        internal static void Clear()
        {
            _MyMusicViewModel = null;
        }

        internal static void Rebind(MyMusicViewModel value)
        {
            _MyMusicViewModel = value;
        }


    }
}
