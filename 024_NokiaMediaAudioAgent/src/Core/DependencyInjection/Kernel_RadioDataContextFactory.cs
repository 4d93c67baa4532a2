/*
 * Builds a new RadioDataContextFactory on every call from a logger, a live tile manager and the
 * serialiser singleton.
 */
using Nokia.Media.AudioAgent.Core.Data;
using Nokia.Media.AudioAgent.Core.Data.Interfaces;


namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_RadioDataContextFactory
    {
         #region backing fields
         private static IRadioDataContextFactory _RadioDataContextFactory;
        #endregion // backing fields
  
        /// <summary>
        /// Kernel_RadioDataRepository calls this only while it creates its singleton, so the
        /// repository keeps the first factory made until that repository is cleared.
        /// </summary>
        public static IRadioDataContextFactory Get(int depth = 0)
        {
            _RadioDataContextFactory = new RadioDataContextFactory(Kernel_MusicClientLogger.Get(depth+1), Kernel_LiveTileManager.Get(depth+1), Kernel_Serialiser.Get(depth+1));
            
            
            
            
            return _RadioDataContextFactory;
        }
        
        public static void Clear()
        {           
            _RadioDataContextFactory = null;
        }
        
        public static void Rebind(IRadioDataContextFactory value)
        {
            _RadioDataContextFactory = value;
        }
    }
}
