using Nokia.Media.MusicClient.Models.Radio.PlayMe;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Designed to hold an instance of the kernel-level singleton for
    /// <see cref="IPlayMeTileModel"/>
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_PlayMeTileModel
    {
        /// <summary>
        /// Holds the member that will hold the instance of IPlayMeTileModel
        /// </summary>
        private static IPlayMeTileModel _PlayMeTileModel;

        /// <summary>
        /// Nested getter for IPlayMeTileModel.
        /// </summary>
        /// <param name="depth">Depth of nesting injections</param>
        /// <returns>Returns an instance of type IPlayMeTileModel</returns>
        public static IPlayMeTileModel Get(int depth = 0)
        {
            if (_PlayMeTileModel != null) return _PlayMeTileModel;
            PlayMeTileModel t;
            lock (typeof(IPlayMeTileModel))
            {
                // This check under the lock keeps to one instance when two threads first ask at
                // the same time.
                if (_PlayMeTileModel != null) return _PlayMeTileModel;
                // The model is built with no constructor arguments, so every dependency arrives by
                // property below.
                t = new PlayMeTileModel();
                
                _PlayMeTileModel = t;
            }
            // The instance is already visible to other callers, and that matters because
            // Kernel_OfflineRadio asks for this model while it is still wiring itself.
            t.LiveTileManager = Kernel_LiveTileManager.Get(depth + 1);
            t.TileRendererFactory = Kernel_TileRendererFactory.Get(depth + 1);
            t.MusicClientAnalytics = Kernel_MusicClientAnalytics.Get(depth + 1);

            return _PlayMeTileModel;
        }

        public static void Clear()
        {
            // After clearing, the next Get builds the model and wires it again.
            _PlayMeTileModel = null;
        }
        
        /// <summary>
        /// Sets the underlying IPlayMeTileModel member. This disables further automatic detection of the type.
        /// </summary>
        /// <param name="value">Value of he new type</param>
        public static void Rebind(IPlayMeTileModel value)
        {
            _PlayMeTileModel = value;
		}
	}
}
