/*
 * Creates one SettingsViewModel on first request and returns that same object on later requests.
 * The constructor receives a dispatcher. Launcher, account, a dispatcher property, setting
 * flyouts, analytics and the common UI services are assigned afterwards from their kernels. Clear
 * forces the next Get to rebuild, and Rebind substitutes a given instance that Get will return
 * untouched.
 */
namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    using Nokia.Entertainment.Music.Client.ViewModels.Settings;

    [CoverageExclude]
    internal static class Kernel_SettingsViewModel
    {
        /// <summary>
        /// Holds the instance Get returns. Null makes the next Get build one.
        /// </summary>
        static private SettingsViewModel _SettingsViewModel = null;

        /// <summary>
        /// Returns an instance of SettingsViewModel.
        /// </summary>
        internal static SettingsViewModel Get()
        {
            // Example: two successive Gets return the same reference, and the second call makes no
            // kernel calls.
            if (Kernel_SettingsViewModel._SettingsViewModel != null)
                return Kernel_SettingsViewModel._SettingsViewModel;

            var settingsViewModel = new SettingsViewModel(Kernel_Dispatcher.Get());
            // Cached before the property setup, so a nested Get during wiring returns this object.
            Kernel_SettingsViewModel._SettingsViewModel = settingsViewModel;
            settingsViewModel.Launcher = Kernel_Launcher.Get();
            settingsViewModel.Account = Kernel_Account.Get();
            // The constructor already received a dispatcher. This line also sets the Dispatcher
            // property, from a second call to Kernel_Dispatcher.Get.
            settingsViewModel.Dispatcher = Kernel_Dispatcher.Get();
            settingsViewModel.SettingFlyouts = Kernel_SettingFlyouts.Get();
            settingsViewModel.MusicAnalytics = Kernel_MusicAnalytics.Get();
            settingsViewModel.ApplicationProgress = Kernel_ApplicationProgress.Get();
            settingsViewModel.Navigation = Kernel_Navigation.Get();
            settingsViewModel.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
            settingsViewModel.MessageDialog = Kernel_MessageDialog.Get();
            settingsViewModel.Sharing = Kernel_Sharing.Get();
            settingsViewModel.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
            settingsViewModel.Subscription = Kernel_Subscription.Get();
            
            return Kernel_SettingsViewModel._SettingsViewModel;
        }

        /// <summary>
        /// Clears global instance of SettingsViewModel. Next Get() call will create new SettingsViewModel instance.
        /// </summary>
        internal static void Clear()
        {
            // Only this cache slot is reset. The launcher, account and other services stay in
            // their own kernels.
            Kernel_SettingsViewModel._SettingsViewModel = null;
        }

        /// <summary>
        /// Rebinds given instance of SettingsViewModel to be singleton returned in Get(). Used for unit test purposes.
        /// </summary>
        internal static void Rebind(SettingsViewModel value)
        {
            Kernel_SettingsViewModel._SettingsViewModel = value;
        }
    }
}
