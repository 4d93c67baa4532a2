using Nokia.Media.AudioAgent.Core.Models;

namespace Nokia.Media.MusicClient.DependencyInjection
{
#region Protected Class Kernel_MusicAndVideoModel

	/// <summary>
	/// Binding for IMusicAndVideoModel. Get builds a new model on every call.
	/// </summary>
	[CoverageExclude]
    public static class Kernel_MusicAndVideoModel
    {
		private static IMusicAndVideoModel _MusicAndVideoModel;
		
		#region Protected Accessor Methods
		
        /// <summary>
        /// Gets the dependency injection binding instance for MusicAndVideoModel.
        /// </summary>
        /// <param name="depth">Used internally for monitoring circular dependencies.</param>
        /// <returns>The single instance of MusicAndVideoModel (IMusicAndVideoModel).</returns>
        public static IMusicAndVideoModel Get(int depth = 0)
        {
			// The stored field is overwritten without being read, so Get never returns a value set
			// by Rebind.
			MusicAndVideoModel value = new MusicAndVideoModel();
			_MusicAndVideoModel = value;
			// Five dependencies are set through properties after the field is stored. depth is
			// only passed on and is not checked here.
			value.ClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
			value.ImageCachePipeline = Kernel_ImageCachePipeline.Get(depth + 1);
			value.MediaHistory = Kernel_MediaHistory.Get(depth + 1);
			value.RadioDataRepository = Kernel_RadioDataRepository.Get(depth + 1);
			value.Serialiser = Kernel_Serialiser.Get(depth + 1);
			return _MusicAndVideoModel;
		}
		
		/// <summary>
        /// Removes the single instance of IMusicAndVideoModel from the dependency injection container.
        /// </summary>
        public static void Clear()
        {
            // Get never reads this field.
            _MusicAndVideoModel = null;
        }

        /// <summary>
        /// Explicitly sets the single instance of MusicAndVideoModel (IMusicAndVideoModel).
        /// </summary>
        /// <param name="value">The instance which will be returned from all future IMusicAndVideoModel injections.</param>
        public static void Rebind(IMusicAndVideoModel value)
        {
            _MusicAndVideoModel = value;
        }
		#endregion
	}
#endregion
}
