namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Music.Features.SoftwareUpdate;

	/// <summary>
	/// Provides a kernel singleton for the IUpdateEngine interface
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_UpdateEngine
	{
		private static IUpdateEngine _UpdateEngine;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static IUpdateEngine Get()
		{
			if (_UpdateEngine != null)
			{
				return _UpdateEngine;
			}
			
			// Built by a provider; a null result leaves nothing cached, so the next Get calls the
			// provider again.
			_UpdateEngine = new UpdateEngineProvider().Create();
			return _UpdateEngine;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _UpdateEngine = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(IUpdateEngine value)
		{
			// Passing null makes the next Get call the provider again.
			_UpdateEngine = value;
		}

	}
}
