namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Entertainment.Music.Client.Models.Thumbs;

	/// <summary>
	/// Provides a kernel singleton for the IThumbsControlModel interface
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_ThumbsControlModel
	{
		private static IThumbsControlModel _ThumbsControlModel;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static IThumbsControlModel Get()
		{
			if (_ThumbsControlModel != null)
			{
				return _ThumbsControlModel;
			}
			
			var result = new ThumbsControlModel();
			
			// Cached before wiring so re-entry during the four dependency Gets returns this
			// instance.
			_ThumbsControlModel = result;
			result.CommonPlayer = Kernel_CommonPlayer.Get();
			// Resolving the scrobbler can build its eight dependencies, so the first Get here may
			// create many other singletons.
			result.Scrobbler = Kernel_Scrobbler.Get();
			result.SkipManager = Kernel_SkipManager.Get();
			result.ApplicationSettingsTablet = Kernel_ApplicationSettingsTablet.Get();
			return _ThumbsControlModel;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _ThumbsControlModel = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(IThumbsControlModel value)
		{
			_ThumbsControlModel = value;
		}

	}
}
