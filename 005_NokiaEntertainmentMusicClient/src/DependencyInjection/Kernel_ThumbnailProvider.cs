namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Entertainment.Music.Client.Models.MyMusic.Thumbnail;

	/// <summary>
	/// Provides a kernel singleton for the IThumbnailProvider interface
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_ThumbnailProvider
	{
		private static IThumbnailProvider _ThumbnailProvider;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static IThumbnailProvider Get()
		{
			if (_ThumbnailProvider != null)
			{
				return _ThumbnailProvider;
			}
			
			var result = new ThumbnailProvider();
			
			// Cached before the four dependencies are set, so re-entry during their construction
			// returns this instance rather than a new one.
			_ThumbnailProvider = result;
			result.ArtistImageProvider = Kernel_ArtistImageProvider.Get();
			result.GenreImageProvider = Kernel_GenreImageProvider.Get();
			result.MyMusicDataContext = Kernel_MyMusicDataContext.Get();
			// The dispatcher is set last; code running inside the earlier Gets must not rely on
			// it.
			result.Dispatcher = Kernel_Dispatcher.Get();
			return _ThumbnailProvider;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _ThumbnailProvider = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(IThumbnailProvider value)
		{
			_ThumbnailProvider = value;
		}

	}
}
