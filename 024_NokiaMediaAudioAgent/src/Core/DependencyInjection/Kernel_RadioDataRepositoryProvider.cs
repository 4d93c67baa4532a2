/*
 * Returns a new RadioDataRepositoryProvider on every call, with no dependencies. The playlist
 * providers, the preview and station providers, and the radio rules each receive their own
 * instance.
 */
using Nokia.Media.AudioAgent.Core.Data;


namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_RadioDataRepositoryProvider
    {
         #region backing fields
         private static IRadioDataRepositoryProvider _RadioDataRepositoryProvider;
        #endregion // backing fields
  
        public static IRadioDataRepositoryProvider Get(int depth = 0)
        {
            // The field only records the latest instance; Get does not read it.
            _RadioDataRepositoryProvider = new RadioDataRepositoryProvider();
            return _RadioDataRepositoryProvider;
        }
        
        public static void Clear()
        {           
            _RadioDataRepositoryProvider = null;
        }
        
        public static void Rebind(IRadioDataRepositoryProvider value)
        {
            _RadioDataRepositoryProvider = value;
        }
    }
}
