/*
 * Builds a RedeemVoucherViewModel and sets its eighteen service properties, among them the account
 * proxy, serialiser, store settings and subscription, from other Kernel_ resolvers at depth plus
 * one. Unlike the cached resolvers, Get never checks the field first and takes no lock, so every
 * call yields a new object and overwrites the stored reference.
 */
using Nokia.Media.MusicClient.ViewModels.Settings;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Only DI is here")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated DI resolver, only one type")]
    [CoverageExclude]
    public static class Kernel_RedeemVoucherViewModel
    {
        /// <summary>
        /// Holds the most recently built or rebound instance; Get overwrites it on every call.
        /// </summary>
        private static RedeemVoucherViewModel _RedeemVoucherViewModel;
        
        /// <param name="depth">Dependency graph depth, for internal use only.</param>
        /// <returns>The newly created or previously initialized object.</returns>
        public static RedeemVoucherViewModel Get(int depth = 0)
        {
            // A new object on every call, so two calls to Get return two different instances.
            var instance = new RedeemVoucherViewModel();

            // Stored before injection; with no cache check, this is what Clear and Rebind act on
            // until the next Get replaces it.
            _RedeemVoucherViewModel = instance;
    
            instance.ApplicationState = Kernel_ApplicationState.Get(depth + 1);
            instance.ClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
            instance.NokiaAccountProxy = Kernel_NokiaAccountProxy.Get(depth + 1);
            instance.PhoneTasks = Kernel_PhoneTasks.Get(depth + 1);
            instance.Serialiser = Kernel_Serialiser.Get(depth + 1);
            instance.SignInManager = Kernel_SignInManager.Get(depth + 1);
            instance.StoreSettings = Kernel_StoreSettings.Get(depth + 1);
            instance.Subscription = Kernel_SubscriptionTemp.Get(depth + 1);
            instance.ApplicationCulture = Kernel_ApplicationCulture.Get(depth + 1);
            instance.ApplicationScopeProgressIndicator = Kernel_ApplicationScopeProgressIndicator.Get(depth + 1);
            instance.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
            instance.ExceptionLog = Kernel_ExceptionLog.Get(depth + 1);
            instance.MessageBox = Kernel_MessageBox.Get(depth + 1);
            instance.MusicApiFactory = Kernel_MusicClientFactory.Get(depth + 1);
            instance.Navigation = Kernel_NavigationModel.Get(depth + 1);
            instance.ResponseErrorHandler = Kernel_ResponseErrorHandler.Get(depth + 1);
            instance.ErrorAlerter = Kernel_ErrorAlerter.Get(depth + 1);
            instance.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);

            // Returns the field rather than the local, so a Rebind or Clear during injection
            // decides the result.
            return _RedeemVoucherViewModel;
        }

        /// <summary>
        /// Clear the internal reference to ensure we release all references to the actual object
        /// </summary>
        public static void Clear()
        {
            // Only drops the stored reference; the next Get builds a new object either way.
            _RedeemVoucherViewModel = null;
        }

        /// <summary>
        /// Allow injection source to change the original type registered in the container
        /// </summary>
        public static void Rebind(RedeemVoucherViewModel value)
        {
            // The value is held only until the next Get overwrites it.
            _RedeemVoucherViewModel = value;
        }
    }
}
