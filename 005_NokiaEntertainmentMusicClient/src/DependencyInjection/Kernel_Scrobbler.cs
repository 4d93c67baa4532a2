namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Entertainment.Music.Client.Models.Scrobbling;

	/// <summary>
	/// Provides a kernel singleton for the IScrobbler interface
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_Scrobbler
	{
		private static IScrobbler _Scrobbler;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static IScrobbler Get()
		{
			if (_Scrobbler != null)
			{
				return _Scrobbler;
			}
			
			// Only the dispatcher is a constructor argument; the rest are set after caching.
			var result = new Scrobbler(Kernel_Dispatcher.Get());
			
			// Cached first, so any of the eight dependencies below that reaches back for the
			// scrobbler during its own Get gets this instance.
			_Scrobbler = result;
			result.Player = Kernel_Player.Get();
			result.Serialiser = Kernel_Serialiser.Get();
			result.MusicClient = Kernel_MusicClient.Get();
			// Resolved through Kernel_DeviceIdentifier, so a Rebind there changes what is given
			// here.
			result.DeviceIdentifier = Kernel_DeviceIdentifier.Get();
			result.VersionModel = Kernel_VersionModel.Get();
			result.UserId = Kernel_UserId.Get();
			result.LocationProvider = Kernel_LocationProvider.Get();
			result.ApplicationSettingsTablet = Kernel_ApplicationSettingsTablet.Get();
			return _Scrobbler;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _Scrobbler = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(IScrobbler value)
		{
			// Passing null makes the next Get build a new scrobbler.
			_Scrobbler = value;
		}

	}
}
