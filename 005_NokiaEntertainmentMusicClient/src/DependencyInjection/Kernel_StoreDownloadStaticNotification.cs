/*
 * Creates the single StoreDownloadStaticNotification the first time it is asked for, with the
 * dispatcher in its constructor. It sets eight properties: first the store download model, then
 * the same progress, navigation, entitlement, dialog, sharing, network and subscription services
 * that the other static notification receives. The concrete type is used for the field, Get and
 * Rebind.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.ViewModels.StaticNotifications;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_StoreDownloadStaticNotification
    {
        private static StoreDownloadStaticNotification _StoreDownloadStaticNotification;

        internal static StoreDownloadStaticNotification Get()
        {
            if (_StoreDownloadStaticNotification != null)
            {
                return _StoreDownloadStaticNotification;
            }

            var newStoreDownloadStaticNotification = new StoreDownloadStaticNotification(Kernel_Dispatcher.Get());

            // The notification is stored first. The store download model is resolved next and may
            // build its own dependency graph, and if that graph leads back here it cannot trigger
            // a second notification.
            _StoreDownloadStaticNotification = newStoreDownloadStaticNotification;
            
            // StoreDownloadModel is the instance Kernel_StoreDownloadModel caches. The
            // notification and any other holder of that kernel's model therefore work with one
            // object.
            newStoreDownloadStaticNotification.StoreDownloadModel = Kernel_StoreDownloadModel.Get();
            newStoreDownloadStaticNotification.ApplicationProgress = Kernel_ApplicationProgress.Get();
            newStoreDownloadStaticNotification.Navigation = Kernel_Navigation.Get();
            newStoreDownloadStaticNotification.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
            newStoreDownloadStaticNotification.MessageDialog = Kernel_MessageDialog.Get();
            newStoreDownloadStaticNotification.Sharing = Kernel_Sharing.Get();
            newStoreDownloadStaticNotification.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
            newStoreDownloadStaticNotification.Subscription = Kernel_Subscription.Get();


            return _StoreDownloadStaticNotification;
        }
        
        internal static void Clear()
        {
            _StoreDownloadStaticNotification = null;
        }

        internal static void Rebind(StoreDownloadStaticNotification value)
        {
            _StoreDownloadStaticNotification = value;
        }


    }
}
