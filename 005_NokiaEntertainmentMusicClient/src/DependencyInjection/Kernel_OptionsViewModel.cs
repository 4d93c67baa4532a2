namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    using Nokia.Entertainment.Music.Client.ViewModels.Settings;

    /// <summary>
    /// Static holder for the single OptionsViewModel that Get() builds on first use and hands out
    /// until Clear() or Rebind() replaces it.
    /// </summary>
    [CoverageExclude]
    internal static class Kernel_OptionsViewModel
    {
        /// <summary>
        /// Null means no instance yet, so the next Get() builds one.
        /// </summary>
        static private OptionsViewModel _OptionsViewModel = null;

        /// <summary>
        /// Returns an instance of OptionsViewModel.
        /// </summary>
        internal static OptionsViewModel Get()
        {
            // Once built, the same instance is returned on every call, and its properties are not
            // set again.
            if (Kernel_OptionsViewModel._OptionsViewModel != null)
                return Kernel_OptionsViewModel._OptionsViewModel;

            var optionsViewModel = new OptionsViewModel(Kernel_Dispatcher.Get());
            // The field is set before the properties are wired, so a Get() call reached again
            // during wiring returns this instance.
            Kernel_OptionsViewModel._OptionsViewModel = optionsViewModel;
            optionsViewModel.ApplicationSettingsTablet = Kernel_ApplicationSettingsTablet.Get();
            optionsViewModel.MusicAnalytics = Kernel_MusicAnalytics.Get();
            optionsViewModel.ApplicationProgress = Kernel_ApplicationProgress.Get();
            optionsViewModel.Navigation = Kernel_Navigation.Get();
            optionsViewModel.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
            optionsViewModel.MessageDialog = Kernel_MessageDialog.Get();
            optionsViewModel.Sharing = Kernel_Sharing.Get();
            optionsViewModel.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
            optionsViewModel.Subscription = Kernel_Subscription.Get();
            
            // Reads the field, so a Rebind() made during wiring decides what is returned.
            return Kernel_OptionsViewModel._OptionsViewModel;
        }

        /// <summary>
        /// Clears global instance of OptionsViewModel. Next Get() call will create new OptionsViewModel instance.
        /// </summary>
        internal static void Clear()
        {
            // Instances already handed out keep working. Only later Get() calls get a fresh model.
            Kernel_OptionsViewModel._OptionsViewModel = null;
        }

        /// <summary>
        /// Rebinds given instance of OptionsViewModel to be singleton returned in Get(). Used for unit test purposes.
        /// </summary>
        internal static void Rebind(OptionsViewModel value)
        {
            // Passing null has the same effect as Clear().
            Kernel_OptionsViewModel._OptionsViewModel = value;
        }
    }
}
