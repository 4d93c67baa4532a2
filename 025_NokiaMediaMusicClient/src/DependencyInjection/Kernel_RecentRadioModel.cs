using Nokia.Media.MusicClient.Models.Radio.Recent;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Designed to hold an instance of the kernel-level singleton for
    /// <see cref="IRecentRadioModel"/>
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_RecentRadioModel
    {
        /// <summary>
        /// Holds the member that will hold the instance of IRecentRadioModel
        /// </summary>
        private static IRecentRadioModel _RecentRadioModel;

        /// <summary>
        /// Nested getter for IRecentRadioModel.
        /// </summary>
        /// <param name="depth">Depth of nesting injections</param>
        /// <returns>Returns an instance of type IRecentRadioModel</returns>
        public static IRecentRadioModel Get(int depth = 0)
        {
            if (_RecentRadioModel != null) return _RecentRadioModel;
            lock (typeof(IRecentRadioModel))
            {
                // This check under the lock keeps to one stored instance when first calls race.
                if (_RecentRadioModel != null) return _RecentRadioModel;
                // Building this model also builds Kernel_OfflineRadio, and through it the player
                // model, unless they are already cached. The first call can therefore wire much of
                // the radio stack.
                RecentRadioModel t = new RecentRadioModel(Kernel_OfflineRadio.Get(depth + 1), Kernel_History.Get(depth + 1));
                
                _RecentRadioModel = t;
               
            }

            return _RecentRadioModel;
        }

        public static void Clear()
        {
            // After clearing, the next Get builds the model again around whatever offline radio
            // and history instances are cached then.
            _RecentRadioModel = null;
        }
        
        /// <summary>
        /// Sets the underlying IRecentRadioModel member. This disables further automatic detection of the type.
        /// </summary>
        /// <param name="value">Value of he new type</param>
        public static void Rebind(IRecentRadioModel value)
        {
            _RecentRadioModel = value;
		}
	}
}
