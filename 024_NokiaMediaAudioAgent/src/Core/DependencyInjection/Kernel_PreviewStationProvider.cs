/*
 * Builds a new PreviewStationProvider on every call and gives it a new radio data repository
 * provider.
 */
using Nokia.Media.AudioAgent.Core.Models;

namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_PreviewStationProvider
    {
         #region backing fields
         private static PreviewStationProvider _PreviewStationProvider;
        #endregion // backing fields
  
        public static PreviewStationProvider Get(int depth = 0)
        {
            // The provider is created first and its DataRepository is set afterwards; callers
            // receive it only after both steps. Get never returns a value set by Rebind.
            _PreviewStationProvider = new PreviewStationProvider();
            
            _PreviewStationProvider.DataRepository = Kernel_RadioDataRepositoryProvider.Get(depth+1);
            
            return _PreviewStationProvider;
        }
        
        public static void Clear()
        {           
            _PreviewStationProvider = null;
        }
        
        public static void Rebind(PreviewStationProvider value)
        {
            _PreviewStationProvider = value;
        }
    }
}
