/*
 * Builds new RadioRules on every call from a new repository provider, a logger and the shared
 * application culture.
 */
namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_RadioRules
    {
         #region backing fields
         private static RadioRules _RadioRules;
        #endregion // backing fields
  
        public static RadioRules Get(int depth = 0)
        {
            // Uses constructor injection only. The field records the latest object and Get never
            // reads it back.
            _RadioRules = new RadioRules(Kernel_RadioDataRepositoryProvider.Get(depth+1), Kernel_MusicClientLogger.Get(depth+1), Kernel_ApplicationCulture.Get(depth+1));
            
            
            
            
            return _RadioRules;
        }
        
        public static void Clear()
        {           
            _RadioRules = null;
        }
        
        public static void Rebind(RadioRules value)
        {
            _RadioRules = value;
        }
    }
}
