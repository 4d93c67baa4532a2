namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Entertainment.Music.Client.Models.Favourites;

	/// <summary>
	/// Provides a kernel singleton for the IFavouriterConverter interface
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_FavouriterConverter
	{
		private static IFavouriterConverter _FavouriterConverter;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static IFavouriterConverter Get()
		{
			if (_FavouriterConverter != null)
			{
				return _FavouriterConverter;
			}
			
			var result = new FavouriterConverter();
			
			// Cached before AccountInfo and the dispatcher are set, so re-entry during those Gets
			// returns this instance.
			_FavouriterConverter = result;
			result.AccountInfo = Kernel_AccountInfo.Get();
			result.Dispatcher = Kernel_Dispatcher.Get();
			return _FavouriterConverter;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _FavouriterConverter = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(IFavouriterConverter value)
		{
			// Favouriter instances already built keep the converter they were given; rebinding
			// affects only later Gets.
			_FavouriterConverter = value;
		}

	}
}
