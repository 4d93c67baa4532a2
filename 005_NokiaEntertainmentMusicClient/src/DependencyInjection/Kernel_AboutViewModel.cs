namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    using Nokia.Entertainment.Music.Client.ViewModels.Settings;

    /// <summary>
    /// Static holder for the single AboutViewModel that Get() builds on first use and hands out
    /// until Clear() or Rebind() replaces it.
    /// </summary>
    [CoverageExclude]
    internal static class Kernel_AboutViewModel
    {
        /// <summary>
        /// Null means no instance yet, so the next Get() builds one.
        /// </summary>
        static private AboutViewModel _AboutViewModel = null;

        /// <summary>
        /// Returns an instance of AboutViewModel.
        /// </summary>
        internal static AboutViewModel Get()
        {
            // Once built, the same instance is returned on every call, and its properties are not
            // set again.
            if (Kernel_AboutViewModel._AboutViewModel != null)
                return Kernel_AboutViewModel._AboutViewModel;

            var aboutViewModel = new AboutViewModel(Kernel_Dispatcher.Get());
            // The field is set before the properties are wired, so a Get() call reached again
            // during wiring returns this instance.
            Kernel_AboutViewModel._AboutViewModel = aboutViewModel;
            aboutViewModel.VersionModel = Kernel_VersionModel.Get();
            aboutViewModel.SettingFlyouts = Kernel_SettingFlyouts.Get();
            aboutViewModel.DeviceIdentifier = Kernel_DeviceIdentifier.Get();
            aboutViewModel.ApplicationProgress = Kernel_ApplicationProgress.Get();
            aboutViewModel.Navigation = Kernel_Navigation.Get();
            aboutViewModel.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
            aboutViewModel.MessageDialog = Kernel_MessageDialog.Get();
            aboutViewModel.Sharing = Kernel_Sharing.Get();
            aboutViewModel.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
            aboutViewModel.Subscription = Kernel_Subscription.Get();
            
            // Reads the field, so a Rebind() made during wiring decides what is returned.
            return Kernel_AboutViewModel._AboutViewModel;
        }

        /// <summary>
        /// Clears global instance of AboutViewModel. Next Get() call will create new AboutViewModel instance.
        /// </summary>
        internal static void Clear()
        {
            // Instances already handed out keep working. Only later Get() calls get a fresh model.
            Kernel_AboutViewModel._AboutViewModel = null;
        }

        /// <summary>
        /// Rebinds given instance of AboutViewModel to be singleton returned in Get(). Used for unit test purposes.
        /// </summary>
        internal static void Rebind(AboutViewModel value)
        {
            // Passing null has the same effect as Clear().
            Kernel_AboutViewModel._AboutViewModel = value;
        }
    }
}
