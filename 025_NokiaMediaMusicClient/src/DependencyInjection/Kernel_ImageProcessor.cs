using Nokia.Media.MusicClient.Models.Imaging;

namespace Nokia.Media.MusicClient.DependencyInjection
{
#region Protected Class Kernel_ImageProcessor

	/// <summary>
	/// Holds one shared IImageProcessor, built through its constructor.
	/// </summary>
	[CoverageExclude]
    public static class Kernel_ImageProcessor
    {
		private static IImageProcessor _ImageProcessor;
		
		#region Protected Accessor Methods

        /// <summary>
        /// Gets the dependency injection binding instance for ImageProcessor.
        /// </summary>
        /// <param name="depth">Used internally for monitoring circular dependencies.</param>
        /// <returns>The single instance of ImageProcessor (IImageProcessor).</returns>
        public static IImageProcessor Get(int depth = 0)
        {
            // Fast path without the lock once the instance exists.
            if (null != _ImageProcessor)
            {
                return _ImageProcessor;
            }
            lock(typeof(IImageProcessor))
            {
                // Checked again under the lock, so racing callers share one processor.
                if (null != _ImageProcessor)
                {
                    return _ImageProcessor;
                }
                // The cache, serialiser and logger are resolved under the lock, before the field
                // is set. A cycle back to this type would not find a stored instance.
                ImageProcessor instance = new ImageProcessor(
					Kernel_MediaCache.Get(depth + 1), 
					Kernel_Serialiser.Get(depth + 1), 
					Kernel_MusicClientLogger.Get(depth + 1));
                _ImageProcessor = instance;
                return _ImageProcessor;
            }
        }
		
		/// <summary>
        /// Removes the single instance of IImageProcessor from the dependency injection container.
        /// </summary>
        public static void Clear()
        {
            // The next Get builds a new processor.
            _ImageProcessor = null;
        }

        /// <summary>
        /// Explicitly sets the single instance of ImageProcessor (IImageProcessor).
        /// </summary>
        /// <param name="value">The instance which will be returned from all future IImageProcessor injections.</param>
        public static void Rebind(IImageProcessor value)
        {
            _ImageProcessor = value;
        }
        #endregion
    }
#endregion
}
