/*
 * Provides a cached PictureGalleryViewModel. On the first Get it is constructed with the
 * dispatcher, stored, and then given notification manager, artist content, analytics and the
 * shared navigation, dialog, sharing, network and subscription services from their kernels. From
 * then on Get returns that stored object until Clear or Rebind changes the field.
 */
namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    using Nokia.Entertainment.Music.Client.ViewModels.MoreFromArtist;

    [CoverageExclude]
    internal static class Kernel_PictureGalleryViewModel
    {
        /// <summary>
        /// Null means the next Get will build and wire a new instance.
        /// </summary>
        static private PictureGalleryViewModel _PictureGalleryViewModel = null;

        /// <summary>
        /// Returns an instance of PictureGalleryViewModel.
        /// </summary>
        internal static PictureGalleryViewModel Get()
        {
            // Example: after Rebind(x), this check sees x and returns it, so the construction
            // below does not run.
            if (Kernel_PictureGalleryViewModel._PictureGalleryViewModel != null)
                return Kernel_PictureGalleryViewModel._PictureGalleryViewModel;

            var pictureGalleryViewModel = new PictureGalleryViewModel(Kernel_Dispatcher.Get());
            // Assigned before the properties so that a cycle back into this Get finds the instance
            // and stops.
            Kernel_PictureGalleryViewModel._PictureGalleryViewModel = pictureGalleryViewModel;
            pictureGalleryViewModel.NotificationManager = Kernel_NotificationManager.Get();
            pictureGalleryViewModel.MoreFromArtist = Kernel_MoreFromArtist.Get();
            pictureGalleryViewModel.MusicAnalytics = Kernel_MusicAnalytics.Get();
            pictureGalleryViewModel.ApplicationProgress = Kernel_ApplicationProgress.Get();
            pictureGalleryViewModel.Navigation = Kernel_Navigation.Get();
            pictureGalleryViewModel.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
            pictureGalleryViewModel.MessageDialog = Kernel_MessageDialog.Get();
            pictureGalleryViewModel.Sharing = Kernel_Sharing.Get();
            pictureGalleryViewModel.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
            pictureGalleryViewModel.Subscription = Kernel_Subscription.Get();
            
            // Returns the field, which equals the local variable unless it was reassigned during
            // injection.
            return Kernel_PictureGalleryViewModel._PictureGalleryViewModel;
        }

        /// <summary>
        /// Clears global instance of PictureGalleryViewModel. Next Get() call will create new PictureGalleryViewModel instance.
        /// </summary>
        internal static void Clear()
        {
            // The next build fetches its services again from their kernels, which may return the
            // same shared objects as before.
            Kernel_PictureGalleryViewModel._PictureGalleryViewModel = null;
        }

        /// <summary>
        /// Rebinds given instance of PictureGalleryViewModel to be singleton returned in Get(). Used for unit test purposes.
        /// </summary>
        internal static void Rebind(PictureGalleryViewModel value)
        {
            Kernel_PictureGalleryViewModel._PictureGalleryViewModel = value;
        }
    }
}
