using Nokia.Media.MusicClient.ViewModels.Player;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Designed to hold an instance of the kernel-level singleton for
    /// <see cref="IThumbsEnabledModel"/>
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_ThumbsEnabledModel
    {
        /// <summary>
        /// Holds the member that will hold the instance of IThumbsEnabledModel
        /// </summary>
        private static IThumbsEnabledModel _ThumbsEnabledModel;

        /// <summary>
        /// Nested getter for IThumbsEnabledModel.
        /// </summary>
        /// <param name="depth">Depth of nesting injections</param>
        /// <returns>Returns an instance of type IThumbsEnabledModel</returns>
        public static IThumbsEnabledModel Get(int depth = 0)
        {
            if (_ThumbsEnabledModel != null) return _ThumbsEnabledModel;
            ThumbsEnabledModel t;
            lock (typeof(IThumbsEnabledModel))
            {
                // This check under the lock keeps a single stored instance when the first calls
                // race.
                if (_ThumbsEnabledModel != null) return _ThumbsEnabledModel;
                t = new ThumbsEnabledModel();
                
                _ThumbsEnabledModel = t;
            }
            // Property injection follows publishing. A concurrent caller can receive the model
            // before StoreSettings and ApplicationDispatcher are set.
            t.StoreSettings = Kernel_StoreSettings.Get(depth + 1);
            t.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);

            return _ThumbsEnabledModel;
        }

        public static void Clear()
        {
            // Clearing drops only this reference. Objects already holding the model keep it.
            _ThumbsEnabledModel = null;
        }
        
        /// <summary>
        /// Sets the underlying IThumbsEnabledModel member. This disables further automatic detection of the type.
        /// </summary>
        /// <param name="value">Value of he new type</param>
        public static void Rebind(IThumbsEnabledModel value)
        {
            _ThumbsEnabledModel = value;
		}
	}
}
