namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Music.Features.Lyrics;

	/// <summary>
	/// Provides a kernel singleton for the ILyrics interface
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_Lyrics
	{
		private static ILyrics _Lyrics;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static ILyrics Get()
		{
			if (_Lyrics != null)
			{
				return _Lyrics;
			}
			
			// Built by a provider; a null from Create is not cached, so the provider is called on
			// each Get.
			_Lyrics = new LyricsProvider().Create();
			return _Lyrics;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _Lyrics = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(ILyrics value)
		{
			// Passing null behaves like Clear.
			_Lyrics = value;
		}

	}
}
