namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Entertainment.Music.Client.Models.Favourites;

	/// <summary>
	/// Provides a kernel singleton for the IFavouriter interface
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_Favouriter
	{
		private static IFavouriter _Favouriter;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static IFavouriter Get()
		{
			if (_Favouriter != null)
			{
				return _Favouriter;
			}
			
			// The dispatcher is resolved before construction; everything else is set after
			// caching.
			var result = new Favouriter(Kernel_Dispatcher.Get());
			
			// Cached before wiring so re-entry during the five dependency Gets returns this
			// instance.
			_Favouriter = result;
			result.MusicClient = Kernel_MusicClient.Get();
			result.Account = Kernel_Account.Get();
			result.FavouriterConverter = Kernel_FavouriterConverter.Get();
			result.FavouritesDataContext = Kernel_FavouritesDataContext.Get();
			result.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get();
			return _Favouriter;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _Favouriter = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(IFavouriter value)
		{
			// Passing null makes the next Get build a new Favouriter.
			_Favouriter = value;
		}

	}
}
