/*
 * Creates the single NoInternetConnectionStaticNotification the first time it is asked for, with
 * the dispatcher passed to its constructor. It then sets eight properties: app bar view model,
 * progress, navigation, entitlement failure handling, dialogs, sharing, network information and
 * subscription. The field and Rebind use the concrete notification type.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.ViewModels.StaticNotifications;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_NoInternetConnectionStaticNotification
    {
        private static NoInternetConnectionStaticNotification _NoInternetConnectionStaticNotification;

        internal static NoInternetConnectionStaticNotification Get()
        {
            if (_NoInternetConnectionStaticNotification != null)
            {
                return _NoInternetConnectionStaticNotification;
            }

            var newNoInternetConnectionStaticNotification = new NoInternetConnectionStaticNotification(Kernel_Dispatcher.Get());
            
            // The notification is assigned to the field before its properties are set. If
            // resolving the app bar view model or any later dependency leads back to this Get, the
            // same notification is returned rather than built twice.
            _NoInternetConnectionStaticNotification = newNoInternetConnectionStaticNotification;

            newNoInternetConnectionStaticNotification.AppBarViewModel = Kernel_AppBarViewModel.Get();
            // The seven assignments from ApplicationProgress to Subscription come from the same
            // kernels as the matching properties on the My Music view model and on the store
            // download notification.
            newNoInternetConnectionStaticNotification.ApplicationProgress = Kernel_ApplicationProgress.Get();
            newNoInternetConnectionStaticNotification.Navigation = Kernel_Navigation.Get();
            newNoInternetConnectionStaticNotification.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
            newNoInternetConnectionStaticNotification.MessageDialog = Kernel_MessageDialog.Get();
            newNoInternetConnectionStaticNotification.Sharing = Kernel_Sharing.Get();
            newNoInternetConnectionStaticNotification.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
            newNoInternetConnectionStaticNotification.Subscription = Kernel_Subscription.Get();


            return _NoInternetConnectionStaticNotification;
        }
        
        internal static void Clear()
        {
            _NoInternetConnectionStaticNotification = null;
        }

        internal static void Rebind(NoInternetConnectionStaticNotification value)
        {
            _NoInternetConnectionStaticNotification = value;
        }


    }
}
