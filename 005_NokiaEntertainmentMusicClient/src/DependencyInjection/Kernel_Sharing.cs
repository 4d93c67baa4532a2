/*
 * Creates the shared SharingModel the first time it is asked for and injects analytics, player,
 * user id, music client factory, web store URI settings and culture.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Sharing;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_Sharing
    {
        private static ISharing _Sharing;

        internal static ISharing Get()
        {
            if (_Sharing != null)
            {
                return _Sharing;
            }

            var newSharing = new SharingModel();

            // The model is cached before its six properties are set. Any dependency whose
            // resolution loops back here receives this instance, which lacks its later properties
            // until the last assignment runs.
            _Sharing = newSharing;
            
            newSharing.MusicAnalytics = Kernel_MusicAnalytics.Get();
            newSharing.Player = Kernel_Player.Get();
            newSharing.UserId = Kernel_UserId.Get();
            newSharing.MusicClientFactory = Kernel_MusicClientFactory.Get();
            newSharing.WebStoreUriSettings = Kernel_WebStoreUriSettings.Get();
            newSharing.Culture = Kernel_Culture.Get();


            return _Sharing;
        }
        
        internal static void Clear()
        {
            _Sharing = null;
        }

        internal static void Rebind(ISharing value)
        {
            _Sharing = value;
        }


    }
}
