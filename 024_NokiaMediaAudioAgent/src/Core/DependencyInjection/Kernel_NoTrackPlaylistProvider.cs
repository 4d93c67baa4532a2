/*
 * Returns a new NoTrackPlaylistProvider on every call, with no dependencies injected.
 */
namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_NoTrackPlaylistProvider
    {
         #region backing fields
         private static NoTrackPlaylistProvider _NoTrackPlaylistProvider;
        #endregion // backing fields
  
        /// <summary>
        /// The field is overwritten each time and never read here, so Rebind does not affect what
        /// Get returns.
        /// </summary>
        public static NoTrackPlaylistProvider Get(int depth = 0)
        {
            _NoTrackPlaylistProvider = new NoTrackPlaylistProvider();
            return _NoTrackPlaylistProvider;
        }
        
        public static void Clear()
        {           
            _NoTrackPlaylistProvider = null;
        }
        
        public static void Rebind(NoTrackPlaylistProvider value)
        {
            _NoTrackPlaylistProvider = value;
        }
    }
}
