namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Entertainment.Music.Client.Models.Environment.Xml;

	/// <summary>
	/// Provides a kernel singleton for the INokiaOpeSettings interface
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_NokiaOpeSettings
	{
		/// <summary>
		/// NokiaOpeSettings takes no dependencies, so Get only creates it and caches it.
		/// </summary>
		private static INokiaOpeSettings _NokiaOpeSettings;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static INokiaOpeSettings Get()
		{
			if (_NokiaOpeSettings != null)
			{
				return _NokiaOpeSettings;
			}
			
			var result = new NokiaOpeSettings();
			
			_NokiaOpeSettings = result;
			return _NokiaOpeSettings;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _NokiaOpeSettings = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(INokiaOpeSettings value)
		{
			// Passing null makes the next Get create a new NokiaOpeSettings, not restore the
			// previous one.
			_NokiaOpeSettings = value;
		}

	}
}
