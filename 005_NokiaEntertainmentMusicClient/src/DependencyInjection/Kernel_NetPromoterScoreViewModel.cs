/*
 * Creates a NetPromoterScoreViewModel on every Get. It wires the dispatcher through the
 * constructor and the score service, settings, version and shared UI services as properties. The
 * static field only records the most recent result. Get never reads the field, so Rebind and Clear
 * change what the field holds but not what the next Get returns.
 */
namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    using System;
    using Nokia.Entertainment.Music.Client.ViewModels.NetPromoterScore;

    [CoverageExclude]
    internal static class Kernel_NetPromoterScoreViewModel
    {
        /// <summary>
        /// Written by Get, Clear and Rebind, and read only as Get's return value.
        /// </summary>
        static private NetPromoterScoreViewModel _NetPromoterScoreViewModel = null;

        /// <summary>
        /// Returns an instance of NetPromoterScoreViewModel.
        /// </summary>
        internal static NetPromoterScoreViewModel Get()
        {
            // No cache check comes before this line, so two calls give two separate instances,
            // each wired anew.
            var netPromoterScoreViewModel = new NetPromoterScoreViewModel(Kernel_Dispatcher.Get());
            Kernel_NetPromoterScoreViewModel._NetPromoterScoreViewModel = netPromoterScoreViewModel;
            netPromoterScoreViewModel.NetPromoterScoreService = Kernel_NetPromoterScoreService.Get();
            netPromoterScoreViewModel.SettingsService = Kernel_SettingsService.Get();
            netPromoterScoreViewModel.Version = Kernel_VersionModel.Get();
            netPromoterScoreViewModel.ApplicationProgress = Kernel_ApplicationProgress.Get();
            netPromoterScoreViewModel.Navigation = Kernel_Navigation.Get();
            netPromoterScoreViewModel.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
            netPromoterScoreViewModel.MessageDialog = Kernel_MessageDialog.Get();
            netPromoterScoreViewModel.Sharing = Kernel_Sharing.Get();
            netPromoterScoreViewModel.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
            netPromoterScoreViewModel.Subscription = Kernel_Subscription.Get();
            
            // Returns the field that was just set. Any value passed to Rebind earlier has already
            // been overwritten at this point.
            return Kernel_NetPromoterScoreViewModel._NetPromoterScoreViewModel;
        }

        /// <summary>
        /// Clears global instance of NetPromoterScoreViewModel.
        /// </summary>
        internal static void Clear()
        {
            // Drops the reference to the last built instance. Get builds a new one whether or not
            // this runs.
            Kernel_NetPromoterScoreViewModel._NetPromoterScoreViewModel = null;
        }

        /// <summary>
        /// Rebinds given instance of NetPromoterScoreViewModel.
        /// </summary>
        internal static void Rebind(NetPromoterScoreViewModel value)
        {
            Kernel_NetPromoterScoreViewModel._NetPromoterScoreViewModel = value;
        }
    }
}
