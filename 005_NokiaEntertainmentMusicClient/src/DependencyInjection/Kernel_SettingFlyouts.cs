namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Entertainment.Music.Client.Models.Settings;

	/// <summary>
	/// Provides a kernel singleton for the ISettingFlyouts interface
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_SettingFlyouts
	{
		/// <summary>
		/// Null means no instance is cached yet; the next Get builds one. Clear and Rebind write
		/// this field directly.
		/// </summary>
		private static ISettingFlyouts _SettingFlyouts;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static ISettingFlyouts Get()
		{
			if (_SettingFlyouts != null)
			{
				return _SettingFlyouts;
			}
			
			var result = new SettingFlyouts();
			
			// The instance is cached before its properties are set, so a dependency that asks for
			// SettingFlyouts while being built gets this same object and does not start a second
			// construction.
			_SettingFlyouts = result;
			result.Dispatcher = Kernel_Dispatcher.Get();
			result.MusicAnalytics = Kernel_MusicAnalytics.Get();
			return _SettingFlyouts;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _SettingFlyouts = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(ISettingFlyouts value)
		{
			// A null value behaves like Clear, so the next Get builds a fresh instance.
			_SettingFlyouts = value;
		}

	}
}
