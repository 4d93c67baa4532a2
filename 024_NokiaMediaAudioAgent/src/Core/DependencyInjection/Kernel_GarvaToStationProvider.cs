/*
 * Builds a fresh GarvaToStationProvider on every call and injects five dependencies through
 * properties before returning it.
 */
using Nokia.Media.AudioAgent.Core.Models;

namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_GarvaToStationProvider
    {
         #region backing fields
         /// <summary>
         /// Holds the last instance built. Get assigns this field but never reads it, so a value
         /// passed to Rebind is not what Get returns.
         /// </summary>
         private static GarvaToStationProvider _GarvaToStationProvider;
        #endregion // backing fields
  
        /// <summary>
        /// The culture object is shared between calls. The image cache pipeline and the repository
        /// provider are new on each call, because their own Get methods construct a new object
        /// every time.
        /// </summary>
        public static GarvaToStationProvider Get(int depth = 0)
        {
            _GarvaToStationProvider = new GarvaToStationProvider();
            
            _GarvaToStationProvider.ApplicationCulture = Kernel_ApplicationCulture.Get(depth+1);
            
            _GarvaToStationProvider.ClientLogger = Kernel_MusicClientLogger.Get(depth+1);
            
            _GarvaToStationProvider.ImageCachePipeline = Kernel_ImageCachePipeline.Get(depth+1);
            
            _GarvaToStationProvider.RepositoryProvider = Kernel_RadioDataRepositoryProvider.Get(depth+1);
            
            _GarvaToStationProvider.MusicClientFactory = Kernel_MusicClientFactory.Get(depth+1);
            
            return _GarvaToStationProvider;
        }
        
        public static void Clear()
        {           
            _GarvaToStationProvider = null;
        }
        
        public static void Rebind(GarvaToStationProvider value)
        {
            _GarvaToStationProvider = value;
        }
    }
}
