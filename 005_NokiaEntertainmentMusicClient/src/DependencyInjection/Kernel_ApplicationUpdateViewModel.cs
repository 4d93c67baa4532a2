/*
 * Keeps a single ApplicationUpdateViewModel and wires it lazily. The first Get builds it with the
 * dispatcher and caches it. It then sets first-time use, version, update engine and the shared UI
 * services from their kernels. Later calls return the cached object without touching any other
 * kernel. Clear and Rebind replace the cached value, and the next Get acts on whatever they left
 * there.
 */
namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    using Nokia.Entertainment.Music.Client.ViewModels.Update;

    [CoverageExclude]
    internal static class Kernel_ApplicationUpdateViewModel
    {
        static private ApplicationUpdateViewModel _ApplicationUpdateViewModel = null;

        /// <summary>
        /// Returns an instance of ApplicationUpdateViewModel.
        /// </summary>
        internal static ApplicationUpdateViewModel Get()
        {
            // Example: the first call finds null and builds an instance; the second call finds
            // that instance and returns at once.
            if (Kernel_ApplicationUpdateViewModel._ApplicationUpdateViewModel != null)
                return Kernel_ApplicationUpdateViewModel._ApplicationUpdateViewModel;

            var applicationUpdateViewModel = new ApplicationUpdateViewModel(Kernel_Dispatcher.Get());
            // Caching happens before injection, so a nested call back into this Get cannot create
            // a duplicate.
            Kernel_ApplicationUpdateViewModel._ApplicationUpdateViewModel = applicationUpdateViewModel;
            applicationUpdateViewModel.FirstTimeUse = Kernel_FirstTimeUse.Get();
            applicationUpdateViewModel.VersionModel = Kernel_VersionModel.Get();
            applicationUpdateViewModel.UpdateEngine = Kernel_UpdateEngine.Get();
            applicationUpdateViewModel.ApplicationProgress = Kernel_ApplicationProgress.Get();
            applicationUpdateViewModel.Navigation = Kernel_Navigation.Get();
            applicationUpdateViewModel.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
            applicationUpdateViewModel.MessageDialog = Kernel_MessageDialog.Get();
            applicationUpdateViewModel.Sharing = Kernel_Sharing.Get();
            applicationUpdateViewModel.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
            applicationUpdateViewModel.Subscription = Kernel_Subscription.Get();
            
            // Returns the field rather than the local variable. The two differ only if something
            // reassigned the field while the properties were being set.
            return Kernel_ApplicationUpdateViewModel._ApplicationUpdateViewModel;
        }

        /// <summary>
        /// Clears global instance of ApplicationUpdateViewModel. Next Get() call will create new ApplicationUpdateViewModel instance.
        /// </summary>
        internal static void Clear()
        {
            Kernel_ApplicationUpdateViewModel._ApplicationUpdateViewModel = null;
        }

        /// <summary>
        /// Rebinds given instance of ApplicationUpdateViewModel to be singleton returned in Get(). Used for unit test purposes.
        /// </summary>
        internal static void Rebind(ApplicationUpdateViewModel value)
        {
            Kernel_ApplicationUpdateViewModel._ApplicationUpdateViewModel = value;
        }
    }
}
