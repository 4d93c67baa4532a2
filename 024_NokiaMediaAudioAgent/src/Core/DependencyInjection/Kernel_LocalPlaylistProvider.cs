/*
 * Assembles a new LocalPlaylistProvider on every Get. Two dependencies go through the constructor
 * and the rest are assigned as properties, each fetched from its own Kernel_ class with depth one
 * higher. Nothing here is cached for reuse, so two calls give two providers; which dependencies
 * those providers share depends on whether each Kernel_ class caches its object.
 */
namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_LocalPlaylistProvider
    {
         #region backing fields
         private static LocalPlaylistProvider _LocalPlaylistProvider;
        #endregion // backing fields
  
        public static LocalPlaylistProvider Get(int depth = 0)
        {
            // Kernel_RadioDataRepositoryProvider constructs on every call, so each playlist
            // provider gets its own repository provider.
            _LocalPlaylistProvider = new LocalPlaylistProvider(Kernel_RadioDataRepositoryProvider.Get(depth+1), Kernel_History.Get(depth+1));
            
            _LocalPlaylistProvider.Manager = Kernel_LocalPlaylistManager.Get(depth+1);
            
            _LocalPlaylistProvider.ApplicationCulture = Kernel_ApplicationCulture.Get(depth+1);
            
            // Every provider built here receives the same background authorisation object, because
            // it comes from the concrete singleton.
            _LocalPlaylistProvider.BackgroundAuthorisationProvider = Kernel_BackgroundAuthorisationProvider.Get(depth+1);
            
            _LocalPlaylistProvider.BackgroundDispatcher = Kernel_Dispatcher.Get(depth+1);
            
            _LocalPlaylistProvider.ClientLogger = Kernel_MusicClientLogger.Get(depth+1);
            
            _LocalPlaylistProvider.ClientSharedSettingsProvider = Kernel_ClientSharedSettingsProvider.Get(depth+1);
            
            _LocalPlaylistProvider.DeviceInfo = Kernel_DeviceInfo.Get(depth+1);
            
            _LocalPlaylistProvider.Events = Kernel_PlayerEventsManager.Get(depth+1);
            
            // The first call here creates the geo provider; later calls reuse the cached one until
            // it is cleared.
            _LocalPlaylistProvider.GeoProvider = Kernel_GeoProvider.Get(depth+1);
            
            _LocalPlaylistProvider.MusicApiFactory = Kernel_MusicClientFactory.Get(depth+1);
            
            _LocalPlaylistProvider.Serialiser = Kernel_Serialiser.Get(depth+1);
            
            _LocalPlaylistProvider.StoreSettings = Kernel_StoreSettings.Get(depth+1);
            
            _LocalPlaylistProvider.UserEventFactory = Kernel_UserEventFactory.Get(depth+1);
            
            _LocalPlaylistProvider.UserLocationPermission = Kernel_UserLocationPermission.Get(depth+1);
            
            _LocalPlaylistProvider.VersionModel = Kernel_VersionModel.Get(depth+1);

            // MediaCache is the last property assigned, so the provider is fully wired only after
            // this line.
            _LocalPlaylistProvider.MediaCache = Kernel_MediaCache.Get(depth+1);
            return _LocalPlaylistProvider;
        }
        
        public static void Clear()
        {           
            _LocalPlaylistProvider = null;
        }
        
        public static void Rebind(LocalPlaylistProvider value)
        {
            _LocalPlaylistProvider = value;
        }
    }
}
