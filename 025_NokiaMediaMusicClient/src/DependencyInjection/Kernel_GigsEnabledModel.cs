using Nokia.Media.MusicClient.Models.Gigs;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Designed to hold an instance of the kernel-level singleton for
    /// <see cref="IGigsEnabledModel"/>
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_GigsEnabledModel
    {
        /// <summary>
        /// Holds the member that will hold the instance of IGigsEnabledModel
        /// </summary>
        private static IGigsEnabledModel _GigsEnabledModel;

        /// <summary>
        /// Nested getter for IGigsEnabledModel.
        /// </summary>
        /// <param name="depth">Depth of nesting injections</param>
        /// <returns>Returns an instance of type IGigsEnabledModel</returns>
        public static IGigsEnabledModel Get(int depth = 0)
        {
            if (_GigsEnabledModel != null) return _GigsEnabledModel;
            GigsEnabledModel t;
            lock (typeof(IGigsEnabledModel))
            {
                // This repeated check under the lock stops a concurrent first call from replacing
                // the stored model.
                if (_GigsEnabledModel != null) return _GigsEnabledModel;
                t = new GigsEnabledModel();
                
                _GigsEnabledModel = t;
            }
            // StoreSettings and the dispatcher are injected after publishing. A caller that reads
            // the field before these lines finish may see them unset.
            t.StoreSettings = Kernel_StoreSettings.Get(depth + 1);
            t.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);

            return _GigsEnabledModel;
        }

        public static void Clear()
        {
            // Clearing leaves the store settings and dispatcher singletons cached in their own
            // holders.
            _GigsEnabledModel = null;
        }
        
        /// <summary>
        /// Sets the underlying IGigsEnabledModel member. This disables further automatic detection of the type.
        /// </summary>
        /// <param name="value">Value of he new type</param>
        public static void Rebind(IGigsEnabledModel value)
        {
            _GigsEnabledModel = value;
		}
	}
}
