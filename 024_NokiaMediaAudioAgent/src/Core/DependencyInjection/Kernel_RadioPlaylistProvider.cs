/*
 * Assembles a new RadioPlaylistProvider on every Get. The repository provider and history go
 * through the constructor; then network information, a high-quality model and the same property
 * set as the local playlist provider are assigned. Each call yields a separate provider and a
 * separate HighQualityModel, while singletons such as the network information and the culture are
 * shared.
 */
namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_RadioPlaylistProvider
    {
         #region backing fields
         private static RadioPlaylistProvider _RadioPlaylistProvider;
        #endregion // backing fields
  
        public static RadioPlaylistProvider Get(int depth = 0)
        {
            // Both constructor arguments are resolved before the object exists, and
            // Kernel_RadioDataRepositoryProvider builds a new provider for this call.
            _RadioPlaylistProvider = new RadioPlaylistProvider(Kernel_RadioDataRepositoryProvider.Get(depth+1), Kernel_History.Get(depth+1));
            
            _RadioPlaylistProvider.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth+1);
            
            // Kernel_HighQualityModel builds a new model per call. That model pulls in the radio
            // data repository singleton and creates it on first use.
            _RadioPlaylistProvider.HighQualityModel = Kernel_HighQualityModel.Get(depth+1);
            
            _RadioPlaylistProvider.ApplicationCulture = Kernel_ApplicationCulture.Get(depth+1);
            
            _RadioPlaylistProvider.BackgroundAuthorisationProvider = Kernel_BackgroundAuthorisationProvider.Get(depth+1);
            
            _RadioPlaylistProvider.BackgroundDispatcher = Kernel_Dispatcher.Get(depth+1);
            
            _RadioPlaylistProvider.ClientLogger = Kernel_MusicClientLogger.Get(depth+1);
            
            _RadioPlaylistProvider.ClientSharedSettingsProvider = Kernel_ClientSharedSettingsProvider.Get(depth+1);
            
            _RadioPlaylistProvider.DeviceInfo = Kernel_DeviceInfo.Get(depth+1);
            
            _RadioPlaylistProvider.Events = Kernel_PlayerEventsManager.Get(depth+1);
            
            // The geo provider is constructed only on the first call; later playlist providers
            // reuse it until Kernel_GeoProvider is cleared.
            _RadioPlaylistProvider.GeoProvider = Kernel_GeoProvider.Get(depth+1);
            
            _RadioPlaylistProvider.MusicApiFactory = Kernel_MusicClientFactory.Get(depth+1);
            
            _RadioPlaylistProvider.Serialiser = Kernel_Serialiser.Get(depth+1);
            
            _RadioPlaylistProvider.StoreSettings = Kernel_StoreSettings.Get(depth+1);
            
            _RadioPlaylistProvider.UserEventFactory = Kernel_UserEventFactory.Get(depth+1);
            
            _RadioPlaylistProvider.UserLocationPermission = Kernel_UserLocationPermission.Get(depth+1);
            
            _RadioPlaylistProvider.VersionModel = Kernel_VersionModel.Get(depth+1);

            // Assigned last, so the provider is returned only after every property has been set.
            _RadioPlaylistProvider.MediaCache = Kernel_MediaCache.Get(depth+1);
            return _RadioPlaylistProvider;
        }
        
        public static void Clear()
        {           
            _RadioPlaylistProvider = null;
        }
        
        public static void Rebind(RadioPlaylistProvider value)
        {
            _RadioPlaylistProvider = value;
        }
    }
}
